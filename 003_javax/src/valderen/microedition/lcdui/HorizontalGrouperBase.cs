/*
 * Holds a fixed array of grouped items and appends each one's mItem to a Form, in array order.
 */
using javax.microedition.lcdui;

namespace valderen.microedition.lcdui {
    public class HorizontalGrouperBase {
        public GrouperItem[] mGroupedItems;

        public void appendToForm(Form form) {
            // A null array from the constructor makes this throw NullReferenceException.
            for (int i = 0; i < mGroupedItems.Length; ++i) {
                form.append(mGroupedItems[i].mItem);
            }
        }

        public HorizontalGrouperBase (GrouperItem[] groupedItems) {
            mGroupedItems = groupedItems;
        }

        public void setItemStateListener(ItemStateListener listener) {
        }
    }
}
