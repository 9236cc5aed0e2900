using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObraRel
{
    /// <summary>
    /// Asked at start when an installation already has an administrator: keep it and leave the
    /// wizard (activation), or go through the setup again.
    /// </summary>
    public class MessageBoxUpdate : Form
    {
        public event MainForm.MessageBoxEventHandler Selected;

        public MessageBoxUpdate()
        {
            Text = "Ozeki Phone System XE Setup";
            ClientSize = new Size(380, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "The phone system is already set up. Keep the current settings and close the wizard, or run the setup again?", Location = new Point(12, 12), Size = new Size(356, 48) });
            AddButton("Keep settings", 12, true);
            AddButton("Run setup", 200, false);
        }

        private void AddButton(string text, int x, bool isActivation)
        {
            var button = new Button { Text = text, Location = new Point(x, 76), Size = new Size(168, 28) };
            button.Click += (s, e) =>
            {
                Close();
                var handler = Selected;
                if (handler != null)
                    handler(this, new MessageBoxWithCheckboxEventArgs(isActivation));
            };
            Controls.Add(button);
        }
    }

    /// <summary>
    /// The last question of step 3: finish, optionally sending the details for activation.
    /// </summary>
    public class MessageBoxWithCheckbox : Form
    {
        private readonly CheckBox activation;

        public event MainForm.MessageBoxEventHandler ClickOk;

        public MessageBoxWithCheckbox()
        {
            Text = "Ozeki Phone System XE Setup";
            ClientSize = new Size(380, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(new Label { Text = "The setup is complete.", Location = new Point(12, 12), Size = new Size(356, 20) });
            activation = new CheckBox { Text = "Send my details for product activation", Location = new Point(12, 40), Size = new Size(356, 20) };
            Controls.Add(activation);
            var ok = new Button { Text = "OK", Location = new Point(290, 72), Size = new Size(78, 28) };
            ok.Click += (s, e) =>
            {
                Close();
                var handler = ClickOk;
                if (handler != null)
                    handler(this, new MessageBoxWithCheckboxEventArgs(activation.Checked));
            };
            Controls.Add(ok);
        }
    }

    /// <summary>
    /// Shows the progress of the SMTP test in step 2: a message, a running bar, and an OK button at the end.
    /// </summary>
    public class MessageBoxWithProgressBar : Form
    {
        private readonly Label message;
        private readonly ProgressBar progress;
        private readonly Button ok;

        public MessageBoxWithProgressBar()
        {
            Text = "Ozeki Phone System XE Setup - E-mail test";
            ClientSize = new Size(380, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            message = new Label { Location = new Point(12, 12), Size = new Size(356, 48) };
            progress = new ProgressBar { Location = new Point(12, 70), Size = new Size(356, 18), Style = ProgressBarStyle.Marquee, Visible = false };
            ok = new Button { Text = "OK", Location = new Point(290, 84), Size = new Size(78, 28), Visible = false };
            ok.Click += (s, e) => Close();
            Controls.Add(message);
            Controls.Add(progress);
            Controls.Add(ok);
        }

        public void SetLabelMessage(string text)
        {
            message.Text = text;
        }

        public void SetPB(bool running)
        {
            progress.Visible = running;
        }

        /// <summary>"OK" or "Error": colours the box by the test result.</summary>
        public void SetBackGround(string result)
        {
            BackColor = result == "OK" ? Color.Honeydew : Color.MistyRose;
        }

        public void SetOKandPBVsibility()
        {
            progress.Visible = false;
            ok.Visible = true;
        }
    }
}
