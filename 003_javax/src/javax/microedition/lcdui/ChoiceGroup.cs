/*
 * Emulates a choice group with one WinForms control. POPUP mode becomes a drop-down list wrapped
 * in a labelled J2meItem, and every other mode becomes a single CheckBox. Each method branches on
 * whether mCombo or mCheckbox was created, so exactly one is non-null for the object's life. In
 * check-box mode only index 0 exists, and higher indexes throw IndexOutOfRangeException. Images,
 * fonts and fit policy are ignored.
 */
namespace javax.microedition.lcdui
{
    using System;

    using javax.microedition.lcdui.impl;
    using System.Windows.Forms;

    public class ChoiceGroup : Item, Choice
    {
        public const int EXCLUSIVE = 1;
        public const int IMPLICIT = 2;
        public const int MULTIPLE = 3;
        public const int POPUP = 4;
        public const int TEXT_WRAP_DEFAULT = 5;
        public const int TEXT_WRAP_OFF = 6;
        public const int TEXT_WRAP_ON = 7;

        /// <summary>
        /// Set only in POPUP mode; null marks check-box mode.
        /// </summary>
        private ComboBox mCombo;
        /// <summary>
        /// Set only outside POPUP mode; it holds the single choice.
        /// </summary>
        private CheckBox mCheckbox;

        /// <summary>
        /// Hosts the combo box and its caption in POPUP mode; it is never attached in check-box
        /// mode.
        /// </summary>
        private J2meItem mItem = new J2meItem();

        /// <summary>
        /// stringElements are the initial strings, imageElements the images. The label is shown only in
        /// POPUP mode.
        /// </summary>
        public ChoiceGroup(string label, int mode, string[] stringElements, Image[] imageElements)
        {
            if (mode == POPUP)
            {
                mCombo = new ComboBox();
                if (stringElements != null) mCombo.Items.AddRange(stringElements);
                // DropDownList lets the user pick only existing items and not type new text.
                mCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                // Forwards every selection change to the Changed callback inherited from
                // Displayable, when one is set.
                mCombo.SelectedIndexChanged += (object a, EventArgs b) => {
                    if (this.Changed != null) this.Changed();
                };
                mItem.setChild(mCombo);
                this.Control = mItem;
                mItem.Label.Text = label;
            }
            else
            {
                mCheckbox = new CheckBox();
                mCheckbox.CheckedChanged += (object a, EventArgs b) => {
                    if (this.Changed != null) this.Changed();
                };
                this.Control = mCheckbox;
            }
            if (stringElements != null && mCombo == null)
            {
                foreach (string e in stringElements)
                {
                    this.append(e, null);
                }
            }
        }

        public ChoiceGroup(string label, int mode) : this(label, mode, null, null) { }

        /// <summary>
        /// Returns the new element's index, so the first append to an empty list gives 0.
        /// Check-box mode overwrites the only caption and always returns 0.
        /// </summary>
        public virtual int append(string text, Image image)
        {
            if (mCombo != null)
            {
                return mCombo.Items.Add(text);
            }
            else
            {
                mCheckbox.Text = text;
                return 0;
            }
        }

        public virtual int size()
        {
            if (mCombo != null)
                return mCombo.Items.Count;
            else
                return 1;
        }

        public virtual void set(int index, string text, Image image)
        {
            if (mCombo != null)
            {
                mCombo.Items[index] = text;
            }
            else
            {
                if (index > 0) throw new IndexOutOfRangeException("Only one CheckBox Item supported!, actual: " + index);
                mCheckbox.Text = text;
            }
        }

        /// <summary>
        /// Has no effect in check-box mode, since its single entry cannot be removed.
        /// </summary>
        public virtual void delete(int index)
        {
            if (mCombo != null)
            {
                mCombo.Items.RemoveAt(index);
            }
        }

        public virtual void insert(int index, string text, Image image)
        {
            if (mCombo != null)
            {
                mCombo.Items.Insert(index, text);
            }
        }

        public virtual Image getImage(int index)
        {
            return null;
        }

        public virtual string getString(int index)
        {
            if (mCombo != null)
            {
                return (string)mCombo.Items[index];
            }
            else
            {
                if (index > 0) throw new IndexOutOfRangeException("Only one CheckBox Item supported!, actual: " + index);
                return mCheckbox.Text;
            }

        }

        public virtual void deleteAll()
        {
            if (mCombo != null)
            {
                mCombo.Items.Clear();
            }
        }

        /// <summary>
        /// In combo mode only the one selected index counts as selected. A SelectedIndex of -1,
        /// meaning nothing is chosen, matches no valid index.
        /// </summary>
        public virtual bool isSelected(int index)
        {
            if (mCombo != null)
            {
                return mCombo.SelectedIndex == index;
            }
            else
            {
                if (index > 0) throw new IndexOutOfRangeException("Only one CheckBox Item supported!, actual: " + index);
                return mCheckbox.Checked;
            }
        }

        /// <summary>
        /// Check-box mode reports index 0 whether or not the box is checked.
        /// </summary>
        public virtual int getSelectedIndex()
        {
            if (mCombo != null)
                return mCombo.SelectedIndex;
            else
                return 0;
        }

        public virtual int getSelectedFlags(bool[] selectedFlags)
        {
            int count = 0;
            for (int i = 0; i < size(); i++)
            {
                selectedFlags[i] = isSelected(i);
                if (selectedFlags[i]) count++;
            }
            return count;
        }

        /// <summary>
        /// In combo mode, selected false leaves the selection as it is. In check-box mode, selected
        /// becomes the checked state of entry 0.
        /// </summary>
        public virtual void setSelectedIndex(int index, bool selected)
        {
            if (selected && mCombo != null)
            {
                mCombo.SelectedIndex = index;
            }
            if (mCheckbox != null)
            {
                if (index > 0) throw new IndexOutOfRangeException("Only one CheckBox Item supported!, actual: " + index);
                mCheckbox.Checked = selected;
            }
        }

        public virtual void setSelectedFlags(bool[] selectedFlags)
        {
            if (mCombo != null)
                mCombo.SelectedIndex = Array.IndexOf(selectedFlags, true);
            else
                mCheckbox.Checked = selectedFlags[0];
        }

        public virtual void setFitPolicy(int fitPolicy)
        {
        }

        public virtual int getFitPolicy()
        {
            return 0;
        }

        public virtual void setFont(int index, Font font)
        {
        }

        public virtual Font getFont(int index)
        {
            return null;
        }
    }
}
