/*
 * Calls one of the licence server's functions by hand: the function is chosen from the client's
 * calls, its parameters are edited in a property grid (preset from the given values), and the
 * answer or the server's error is shown below.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using dradevex;
using dradevex.gui;

namespace zaltalin.ServerAccess.admin
{
    /// <summary>
    /// The grid's properties mirror the parameters of the selected client method, and "Ausführen"
    /// invokes that method on the given client via reflection.
    /// </summary>
    public class LicenseServerTestForm : AmForm
    {
        private readonly LicenseServerClient mClient;
        /// <summary>
        /// Handed to each new value container so the grid starts with these values.
        /// </summary>
        private readonly Dictionary<string, object> mPresets;
        private readonly ComboBox mCalls = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly PropertyGrid mParams = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly TextBox mResult = new TextBox { Dock = DockStyle.Bottom, Height = 90, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Name = "Result" };
        /// <summary>
        /// Rebuilt on every change of the selected call; execute reads the arguments from it.
        /// </summary>
        private PropertyGridValueContainer mValues;

        public LicenseServerTestForm(LicenseServerClient client, Dictionary<string, object> presets) : base(true)
        {
            mClient = client;
            mPresets = presets;
            Text = "Lizenzserver testen";
            ClientSize = new Size(420, 320);
            var run = new Button { Text = "Ausführen", Dock = DockStyle.Bottom };
            run.Click += (a, b) => execute();
            // Docking is laid out from the last control in the collection back to the first. So
            // mCalls takes the top, mResult the bottom, run sits above mResult, and mParams fills
            // the rest. Reordering this array changes the layout.
            Controls.AddRange(new Control[] { mParams, run, mResult, mCalls });
            // Public instance methods declared on the client minus property accessors, the generic
            // call<T> and beginSession leave registerLicense, createLicenseCodes and
            // getComponents.
            mCalls.Items.AddRange(typeof(LicenseServerClient).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                .Where(m => !m.IsSpecialName && !m.IsGenericMethod && m.Name != "beginSession").Select(m => m.Name).ToArray());
            mCalls.SelectedIndexChanged += (a, b) =>
            {
                // A new container from the method's parameters replaces the old one, so values
                // typed for the previous call are not carried over.
                mValues = new PropertyGridValueContainer(mPresets, Call.GetParameters());
                mParams.SelectedObject = mValues;
            };
            // Setting the index fires the handler above, so the grid is filled before the form is
            // first shown.
            mCalls.SelectedIndex = mCalls.Items.IndexOf("createLicenseCodes");
        }

        private MethodInfo Call
        {
            get { return typeof(LicenseServerClient).GetMethod((string)mCalls.SelectedItem); }
        }

        /// <summary>Runs the chosen call with the grid's values; the server's error is shown as well.</summary>
        public void execute()
        {
            executeGuarded(Text, () =>
            {
                try
                {
                    // Reflection wraps any exception thrown by the call in
                    // TargetInvocationException, handled below; arguments come in the container's
                    // order.
                    object res = Call.Invoke(mClient, mValues.GetPropertiesObjectArray());
                    var sw = new System.IO.StringWriter();
                    // A null result leaves the box empty; otherwise the result is serialized by
                    // its runtime type, e.g. the string array from createLicenseCodes.
                    if (res != null)
                        new XmlSerializer(res.GetType()).Serialize(sw, res);
                    mResult.Text = sw.ToString();
                }
                catch (TargetInvocationException ex)
                {
                    // The server's message is shown in the result box and the inner exception is
                    // passed on to executeGuarded.
                    mResult.Text = ex.InnerException.Message;
                    throw ex.InnerException;
                }
            });
        }
    }
}
