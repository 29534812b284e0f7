using java.lang;

namespace javax.microedition.lcdui
{
    /// <summary>
    /// Alert types quantify the nature of an Alert to the user.  The
    /// type influences the sound produced when the Alert is displayed.
    /// The device supplies a predefined sound for each Alert type and
    /// can play it by invoking method playSound.  Alternatively, the
    /// application can specify no sound to be played by using AlertType.playSound
    /// with a null argument.
    /// <P>
    /// 
    /// Note: The sounds are not defined by the specification; the device provides
    /// some suitable sound for each AlertType value.  </P>
    /// </summary>
    public class AlertType : ObjectJava
    {
        public static AlertType ERROR = new AlertType();
        public static AlertType CONFIRMATION = new AlertType();
        public static AlertType INFO = new AlertType();
        public static AlertType ALARM = new AlertType();
    }
}
