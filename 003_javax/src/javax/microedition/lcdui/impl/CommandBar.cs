/*
 * Shows a row of buttons, one per Command, for a Displayable's command list. apply clears the
 * panel and rebuilds it from scratch, so each call replaces the previous buttons. Each button's
 * click calls the supplied delegate with its own Command.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using javax.microedition.lcdui;

namespace javax.microedition.lcdui.impl
{
    public class CommandBar : UserControl
    {
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;

        public CommandBar()
        {
            InitializeComponent();
            // Right-to-left flow puts the first command at the right edge and places later ones
            // leftward.
            flowLayoutPanel1.FlowDirection = FlowDirection.RightToLeft;
        }

        /// <summary>
        /// Hides UserControl.AutoSize and forwards to the inner panel, so sizing follows the
        /// buttons.
        /// </summary>
        public new bool AutoSize {
            get {
                return flowLayoutPanel1.AutoSize;
            }
            set {
                flowLayoutPanel1.AutoSize = value;
            }
        }

        public void apply(Displayable parent, List<Command> commands, Action<Command> clicked)
        {
            flowLayoutPanel1.Controls.Clear();
            commands.ForEach(cmd => {
                addButton(command2Button(parent, cmd, clicked));
            });
        }

        private Button addButton(Button button) {
            flowLayoutPanel1.Controls.Add(button);
            return button;
        }

        private Button command2Button(Displayable parent, Command cmd, Action<Command> clicked)
        {
            var button = new Button();
            button.AutoSize = true;
            // GrowOnly lets a long label widen the button but never shrinks it below its default
            // size.
            button.AutoSizeMode = AutoSizeMode.GrowOnly;
            button.Text = cmd.getLabel();
            // The lambda captures this cmd, so every button reports its own command, not the last
            // one in the list.
            button.Click += (a, b) => clicked(cmd);
            return button;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = SystemColors.Control;
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Location = new Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(434, 39);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // CommandBar
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Name = "CommandBar";
            this.Size = new Size(434, 39);
            this.ResumeLayout(false);
        }
    }
}
