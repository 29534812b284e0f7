/*
 * A check list built on ChoiceGroup in MULTIPLE mode, so it is backed by a single CheckBox.
 */
namespace pelvabex.statistic.gui
{
    using System;
    using javax.microedition.lcdui;

    public class MultiLineChoice : ChoiceGroup
    {
        public MultiLineChoice(String[] _elements, bool[] _checked, String[] _text)
            : base("", MULTIPLE, _elements, null)
        {
            setSelectedFlags(_checked);
        }

        /// <summary>
        /// Sizes the result from size(), which is 1 in this mode, and lets getSelectedFlags fill
        /// it.
        /// </summary>
        public bool[] isCheckBoxEnabled()
        {
            var res = new bool[size()];
            getSelectedFlags(res);
            return res;
        }

        public void update(String[] _update)
        {

        }
    }
}
