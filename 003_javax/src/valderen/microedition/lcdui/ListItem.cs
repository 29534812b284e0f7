/*
 * A plain data record for one list row: text, icons, description, rating, difficulty, options
 * flag, alignment and an id, all held in public fields. Every constructor goes through init, which
 * sets these fields at once.
 */
namespace valderen.microedition.lcdui
{
    using System;
    using java.lang;

    using javax.microedition.lcdui;

    public class ListItem : ObjectJava
    {
        public ListItem mParent;

        public Image mIcon;

        public String mText;

        public String mDescriptionText;

        public bool mAligned = false;

        public int mRating = 0;

        public int mDifficulty = 0;

        public Command[] mCommands = null;

        public Image mRightIcon;

        public bool mOptions = false;

        public int mId;

        /// <summary>
        /// The shorter constructors pass rating -1, difficulty -1, id -1 and no right icon, which
        /// replaces the field defaults of 0.
        /// </summary>
        public ListItem(String text, Image icon)
        {
            this.init(text, icon, "", -1, null, -1, false, -1, false);
        }

        public ListItem(String text, Image icon, String descriptionText)
        {
            this.init(text, icon, descriptionText, -1, null, -1, false, -1, false);
        }

        public ListItem(String text, Image icon, String descriptionText, int rating)
        {
            this.init(text, icon, descriptionText, rating, null, -1, false, -1, false);
        }

        /// <summary>
        /// Passing a difficulty also turns mOptions on; no constructor sets a difficulty with
        /// options off.
        /// </summary>
        public ListItem(String text, Image icon, String descriptionText, int rating, int difficulty)
        {
            this.init(text, icon, descriptionText, rating, null, -1, true, difficulty, false);
        }

        public ListItem(String text, Image icon, String descriptionText, int rating, bool opt)
        {
            this.init(text, icon, descriptionText, rating, null, -1, opt, -1, false);
        }

        public ListItem(String text, Image icon, String descriptionText, int rating, bool opt, bool aligned)
        {
            this.init(text, icon, descriptionText, rating, null, -1, opt, -1, aligned);
        }

        /// <summary>
        /// Overwrites every field except mParent and mCommands, which keep their values. mRightIcon
        /// and mId can be set only through this method.
        /// </summary>
        public virtual void init(String text, Image icon, String descriptionText, int rating, Image rightIcon, int id, bool opt, int difficulty, bool aligned)
        {
            this.mText = text;
            this.mIcon = icon;
            this.mDescriptionText = descriptionText;
            this.mRating = rating;
            this.mRightIcon = rightIcon;
            this.mId = id;
            this.mOptions = opt;
            this.mAligned = aligned;
            this.mDifficulty = difficulty;
        }

        /// <summary>
        /// Returns mText, which is null if the item was built with null text.
        /// </summary>
        public override string ToString()
        {
            return mText;
        }
    }
}
