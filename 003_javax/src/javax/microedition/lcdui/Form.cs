/*
 * Builds a form screen on a J2meFrame panel. Each appended item's control goes into the panel, and
 * the item's Changed callback is pointed at onItemChanged, which notifies the ItemStateListener
 * and then the AfterItemChanged subscribers. The inherited Changed callback fires after every
 * append, and each added command rebuilds the panel's command bar.
 */
using System;
using System.Windows.Forms;
using javax.microedition.lcdui.impl;
using System.Runtime.CompilerServices;

namespace javax.microedition.lcdui
{
    /// <summary>
    /// A form is a Screen that can contain mixed items: images, strings, custom items, gauges and several kinds of form items.
    /// </summary>
    /// <remarks>
    /// http://docs.oracle.com/javame/config/cldc/ref-impl/midp2.0/jsr118/javax/microedition/lcdui/Form.html
    /// </remarks>
    public class Form : Screen
    {

        private ItemStateListener mItemStateListener;
        private Action<Item> afterItemChanged; 

        public virtual void hide()
        {
            
        }

        private J2meFrame Panel = new J2meFrame();

        /// <summary>
        /// Construct a new, empty Form, with the specified title.
        /// </summary>
        public Form(string title, Item[] items)
        {
            Panel.Width = 200;
            Title = title;

            if (items != null)
            {
                foreach (Item item in items)
                {
                    append(item);
                }
            }

            // The handler is attached after the initial items are appended, so resizes caused
            // while adding them are not logged.
            Panel.SizeChanged += new EventHandler(Panel_SizeChanged);
        }

        void Panel_SizeChanged(object sender, EventArgs e)
        {
            Console.WriteLine("Form sizeChanged " + Panel.Width);
        }

        /// <summary>
        /// Construct a new, empty Form, with the specified title.
        /// </summary>
        public Form(string title)
            : this(title, null)
        {
            
        }

        public virtual int append(string str)
        {
            // Wraps plain text in a StringItem with a null label.
            return this.append(new StringItem(null, str));
        }

        public event Action<Item> AfterItemChanged
        {
            // Synchronized accessors lock the Form instance, so concurrent subscribe and
            // unsubscribe calls don't lose handlers.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add{ afterItemChanged += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove{ afterItemChanged -= value; }
        }

        /// <summary>
        /// The ItemStateListener runs before the AfterItemChanged subscribers, so they see any
        /// state it has set.
        /// </summary>
        private void onItemChanged(Item item)
        {
            if (mItemStateListener != null)
            {
                mItemStateListener.itemStateChanged(item);
            }

            if (afterItemChanged != null)
            {
                afterItemChanged(item);
            }
        }

        public virtual int append(Item item)
        {
            int index = appendControl(Panel, item.Control);

            // Assigning instead of adding replaces any earlier Changed handler, so an item
            // appended to two forms reports only to the last one.
            item.Changed = () => { onItemChanged(item); };

            if (Changed != null) { Changed(); }
            return index;
        }

        public override void addCommand(Command command)
        {
            base.addCommand(command);

            // Reapplies the full Commands list each time; a click passes the command and this form
            // to the listener held in mCommandListener.
            Panel.CommandBar.apply(
                this,
                this.Commands,
                cmd => { if (base.mCommandListener != null) base.mCommandListener.commandAction(cmd, this); });
        }

        public virtual void deleteAll()
        {
            // Only the panel's controls are cleared; the removed items keep Changed callbacks that
            // point at this form.
            Panel.Container.Controls.Clear();
        }

        public virtual void setItemStateListener(ItemStateListener listener)
        {
            mItemStateListener = listener;
        }

        public override Control Control
        {
            get { return Panel; }
        }
    }
}
