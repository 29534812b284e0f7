using System;
using System.Collections.Generic;
using System.Windows.Forms;
using java.lang;

namespace javax.microedition.lcdui
{
    /// <summary>
    /// Base class for all items that may be placed into a
    /// <code>Form</code>.
    /// </summary>
    public abstract class Item : ObjectJava
    {
        /// <summary>Preferred horizontal placement is to the left edge of the container.</summary>
        public const int LAYOUT_LEFT = 1;

        /// <summary>No preference for horizontal placement.</summary>
        public const int LAYOUT_DEFAULT = 2;

        /// <summary>A line break occurs after this item.</summary>
        public const int LAYOUT_NEWLINE_AFTER = 4;

        /// <summary>A line break occurs before this item.</summary>
        public const int LAYOUT_NEWLINE_BEFORE = 5;

        /// <summary>Preferred horizontal placement is to the right edge of the container.</summary>
        public const int LAYOUT_RIGHT = 6;

        /// <summary>Item shall occupy entire horizontal space.</summary>
        public const int LAYOUT_EXPAND = 7;

        /// <summary>Item shall be rendered as a Command.</summary>
        public const int BUTTON = 8;

        protected ItemCommandListener mItemCommandListener;

        public System.Windows.Forms.Control Control { get; protected set; }
        public System.Action Changed { get; set; }

        protected Item()
        {
        }

        public virtual void addCommand(Command command)
        {
            mCommands.Add(command);
        }

        public virtual void removeCommand(Command command)
        {
            mCommands.Remove(command);
        }

        public virtual int getLayout()
        {
            return 0;
        }

        public void setItemBackgroundColor(int color)
        {
            // not supported
        }

        public void setEnabled(bool f)
        {
        }

        public virtual void setLayout(int layout)
        {
            // not supported
        }

        public virtual void setLabel(string label)
        {
        }

        public virtual void setItemCommandListener(ItemCommandListener listener)
        {
            this.mItemCommandListener = listener;
        }

        public virtual void setItemStateListener(ItemStateListener listener)
        {
        }

        public virtual void setDefaultCommand(Command command)
        {
        }

        protected List<Command> mCommands = new List<Command>();
    }
}
