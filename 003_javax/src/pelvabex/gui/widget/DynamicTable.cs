/*
 * Declares a table widget and its nested TableItem, whose mPriority field decides ordering through
 * compareTo. The table's item, sizing and visibility methods take no action: isDisplayable always
 * reports true, getID always returns 0, and initSize only calls the overridable layout, so a
 * subclass that overrides layout carries any real arrangement.
 */
using System;

namespace pelvabex.gui.widget
{
    // api Classes
    using valderen.microedition.lcdui;
    using java.util;

    // /api Classes

    public class DynamicTable : IWidget
    {
        #region TableItem Class
        public class TableItem
        {

            /// <summary>
            /// Set through setEnlargement, which subclasses may override; it starts as false.
            /// </summary>
            public bool mEnlargement; // = false;
            /// <summary>
            /// Ordering key read by compareTo; new items start at priority 1.
            /// </summary>
            public int mPriority = 1;

            public TableItem(String icon, String desc)
            {

            }

            public TableItem(javax.microedition.lcdui.Image img, String desc)
            {

            }

            public void setText(String txt)
            {

            }

            public virtual void openOptions()
            {

            }

            public virtual void setEnlargement(bool en)
            {
                mEnlargement = en;
            }

            public virtual void setPriority(int priority)
            {
                mPriority = priority;
            }

            /// <summary>
            /// Orders by descending priority: it returns 1 when the other item has the larger
            /// mPriority and -1 when it has the smaller, so an ascending sort puts higher
            /// priorities first. With this item at 1 and the other at 3 the result is 1; a null
            /// argument also gives 1.
            /// </summary>
            public int compareTo(TableItem i)
            {

                if (i != null)
                {
                    if (i.mPriority == this.mPriority)
                    {
                        return 0;
                    }
                    else if (i.mPriority > this.mPriority)
                    {

                        return 1;
                    }
                    else if (i.mPriority < this.mPriority)
                    {

                        return -1;
                    }
                }

                return 1;
            }

            public virtual void layoutParams()
            {
            }
        }

        #endregion
        public DynamicTable() { }

        public void addItem(TableItem item)
        {

        }

        public bool hasItem(TableItem item)
        {
            return false;
        }

        public void removeItems()
        {

        }

        /// <summary>
        /// Still no idea if we need it.
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        public void initSize(int w, int h)
        {
            // The width and height are not stored; any sizing is left to whatever layout does.
            layout();
        }

        /// <summary>
        /// Still no idea if we need it.
        /// </summary>
        public virtual void layout()
        {

        }

        public void addWidget()
        {

        }

        public void showWidget()
        {

        }

        public void hideWidget()
        {
            
        }

        public bool isDisplayable()
        {
            return true;
        }

        public int getID()
        {
            return 0;
        }

        public string getWidgetId()
        {
            return GetType().Name;
        }

        public javax.microedition.lcdui.Displayable getJ2MeDisplayable()
        {
            return null;
        }

        public int getVisibleMode()
        {
            return IWidgetImpl.VISIBLE_MODE_FULL;
        }
    }
}
