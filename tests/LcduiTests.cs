using System.Linq;
using System.Windows.Forms;
using javax.microedition.lcdui.impl;
using Xunit;

namespace ralnoVan.Tests
{
    public class LcduiTests
    {
        // Runs 'act' on a timer while a modal form is open, then returns what 'show' returned.
        internal static T WhileModal<T>(System.Func<T> show, System.Action<Form> act)
        {
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                var f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                if (f == null) return;
                t.Stop();
                act(f);
            };
            t.Start();
            try { return show(); } finally { t.Dispose(); }
        }

        internal static System.Collections.Generic.IEnumerable<Control> All(Control c) =>
            c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));

        [Fact]
        public void AmMessageBoxShowsTextAndClosesWithOk()
        {
            string text = null;
            var result = WhileModal(() => AmMessageBox.Show("ape@map Heli\n\nVersion: 1.00"), f =>
            {
                text = All(f).OfType<TextBox>().Single().Text;
                All(f).OfType<Button>().Single(b => b.Visible && b.Text == "Ok").PerformClick();
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("ape@map Heli\r\n\r\nVersion: 1.00", text);
        }
    }
}
