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
        /// p0 is the label, p2 the initial strings and p3 the images. The label is shown only in
        /// POPUP mode.
        /// </summary>
        public ChoiceGroup(string p0, int mode, string[] p2, Image[] p3)
        {
            if (mode == POPUP)
            {
                mCombo = new ComboBox();
                if (p2 != null) mCombo.Items.AddRange(p2);
                // DropDownList lets the user pick only existing items and not type new text.
                mCombo.DropDownStyle = ComboBoxStyle.DropDownList;
                // Forwards every selection change to the Changed callback inherited from
                // Displayable, when one is set.
                mCombo.SelectedIndexChanged += (object a, EventArgs b) => {
                    if (this.Changed != null) this.Changed();
                };
                mItem.setChild(mCombo);
                this.Control = mItem;
                mItem.Label.Text = p0;
            }
            else
            {
                mCheckbox = new CheckBox();
                mCheckbox.CheckedChanged += (object a, EventArgs b) => {
                    if (this.Changed != null) this.Changed();
                };
                this.Control = mCheckbox;
            }
            if (p2 != null && mCombo == null)
            {
                foreach (string e in p2)
                {
                    this.append(e, null);
                }
            }
        }

        public ChoiceGroup(string p0, int mode) : this(p0, mode, null, null) { }

        /// <summary>
        /// Returns the new element's index, so the first append to an empty list gives 0.
        /// Check-box mode overwrites the only caption and always returns 0.
        /// </summary>
        public virtual int append(string p0, Image p1)
        {
            if (mCombo != null)
            {
                return mCombo.Items.Add(p0);
            }
            else
            {
                mCheckbox.Text = p0;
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

        public virtual void set(int p0, string p1, Image p2)
        {
            if (mCombo != null)
            {
                mCombo.Items[p0] = p1;
            }
            else
            {
                if (p0 > 0) throw new IndexOutOfRangeException("Only one CheckBox Item supported!, actual: " + p0);
                mCheckbox.Text = p1;
            }
        }

        /// <summary>
        /// Has no effect in check-box mode, since its single entry cannot be removed.
        /// </summary>
        public virtual void delete(int p0)
        {
            if (mCombo != null)
            {
                mCombo.Items.RemoveAt(p0);
            }
        }

        public virtual void insert(int p0, string p1, Image p2)
        {
            if (mCombo != null)
            {
                mCombo.Items.Insert(p0, p1);
            }
        }

        public virtual Image getImage(int p0)
        {
            return null;
        }

        public virtual string getString(int p0)
        {
            if (mCombo != null)
            {
                return (string)mCombo.Items[p0];
            }
            else
            {
                if (p0 > 0) throw new IndexOutOfRangeException("Only one CheckBox Item supported!, actual: " + p0);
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
        public virtual bool isSelected(int p0)
        {
            if (mCombo != null)
            {
                return mCombo.SelectedIndex == p0;
            }
            else
            {
                if (p0 > 0) throw new IndexOutOfRangeException("Only one CheckBox Item supported!, actual: " + p0);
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

        public virtual int getSelectedFlags(bool[] p0)
        {
            int count = 0;
            for (int i = 0; i < size(); i++)
            {
                p0[i] = isSelected(i);
                if (p0[i]) count++;
            }
            return count;
        }

        /// <summary>
        /// In combo mode, a p1 of false leaves the selection as it is. In check-box mode, p1
        /// becomes the checked state of entry 0.
        /// </summary>
        public virtual void setSelectedIndex(int p0, bool p1)
        {
            if (p1 && mCombo != null)
            {
                mCombo.SelectedIndex = p0;
            }
            if (mCheckbox != null)
            {
                if (p0 > 0) throw new IndexOutOfRangeException("Only one CheckBox Item supported!, actual: " + p0);
                mCheckbox.Checked = p1;
            }
        }

        public virtual void setSelectedFlags(bool[] p0)
        {
            if (mCombo != null)
                mCombo.SelectedIndex = Array.IndexOf(p0, true);
            else
                mCheckbox.Checked = p0[0];
        }

        public virtual void setFitPolicy(int p0)
        {
        }

        public virtual int getFitPolicy()
        {
            return 0;
        }

        public virtual void setFont(int p0, Font p1)
        {
        }

        public virtual Font getFont(int p0)
        {
            return null;
        }
    }
}
