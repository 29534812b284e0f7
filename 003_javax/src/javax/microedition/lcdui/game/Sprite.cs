namespace javax.microedition.lcdui.game
{
    public class Sprite
    {
        /// <summary>
        /// Mirrored transform.
        /// </summary>
        public const int TRANS_MIRROR = 2;

        /// <summary>
        /// Mirrored 180-degrees-rotated transform.
        /// </summary>
        public const int TRANS_MIRROR_ROT180 = 1;

        /// <summary>
        /// Mirrored 270-degrees-rotated transform.
        /// </summary>
        public const int TRANS_MIRROR_ROT270 = 4;

        /// <summary>
        /// Mirrored 90-degrees-rotated transform.
        /// </summary>
        public const int TRANS_MIRROR_ROT90 = 7;

        /// <summary>
        /// Identical transform.
        /// </summary>
        public const int TRANS_NONE = 0;

        /// <summary>
        /// 180-degrees-rotated transform.
        /// </summary>
        public const int TRANS_ROT180 = 3;

        /// <summary>
        /// 270-degrees-rotated transform.
        /// </summary>
        public const int TRANS_ROT270 = 6;

        /// <summary>
        /// 90-degrees-rotated transform.
        /// </summary>
        public const int TRANS_ROT90 = 5;
    }
}
