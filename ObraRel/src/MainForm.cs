/*
 * Runs a three-step setup wizard whose step controls are stacked in one window. Handlers on each
 * step's next and back events bring the target step to the front, retitle the window and call its
 * Init. Static flags record whether the user has stepped back, so a step's defaults or existing
 * data load only until that happens. The user cannot close the window, so this code ends the
 * process through Environment.Exit.
 */
using System;
using System.Windows.Forms;

using CalroLor;

namespace ObraRel
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Window class style bit that disables the title-bar close button.
        /// </summary>
        const int CP_NOCLOSE_BUTTON = 0x200;

        /// <summary>
        /// Once set, these flags are never reset here, so every later forward move skips loading
        /// defaults or existing data.
        /// </summary>
        public static bool SteppedBackFromStep3 { get; set; }
        public static bool SteppedBackFromStep2 { get; set; }
        public static bool Updating { get; set; }

        public static EmailSettings EmailSettings { get; set; }

        public static string Password { get; set; }
        public static string Username { get; set; }
        public static string URL { get; set; }

        public MainForm()
        {
            InitializeComponent();
            Text="Ozeki Phone System XE Setup - Step 1";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            // Mono scales a step's controls but not the step itself: each step fills the scaled window.
            step1_A1.Dock = step21.Dock = step31.Dock = DockStyle.Fill;

            SteppedBackFromStep3 = false;
            SteppedBackFromStep2 = false;
            Updating = false;


            // The steps raise these events and the form does all switching between them.
            step1_A1.NextToStep2 += new NextToStepEventHandler(step1_A1_NextTo2Step);
            step21.NextToStep3 += new NextToStepEventHandler(step21_NextToStep3);
            step21.BackToStep1 += new NextToStepEventHandler(step21_BackToStep1);
            step31.BackToStep2 += new NextToStepEventHandler(step31_BackToStep2);
            step31.messageBoxWithCheckBox.ClickOk += new MessageBoxEventHandler(messageBoxWithCheckBox_ClickOk);
            step1_A1.MessageBoxWithUpdate.Selected += new MessageBoxEventHandler(messageBoxUpdate_Selection);

            // The form is shown before step 1's registration check runs.
            this.Show();
            step1_A1.TestingIsRegistered();
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams myCp = base.CreateParams;
                // OR keeps every class style bit the base form already set.
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }

        public delegate void MessageBoxEventHandler(object sender, MessageBoxWithCheckboxEventArgs e);

        void messageBoxUpdate_Selection(object sender, MessageBoxWithCheckboxEventArgs e)
        {
            // On activation the process ends at once with exit code 0.
            if (e.IsActivation)
            {
                Environment.Exit(0);
                step1_A1.BlockControls();
            }

        }

        public static void Exit()
        {
            System.Environment.Exit(0);
        }

        void step1_A1_NextTo2Step(object sender, EventArgs e)
        {
            step1_A1.SendToBack();
            step21.BringToFront();

            this.Text = "Ozeki Phone System XE Setup - Step 2";

            // Example: 1 to 2 loads default SMTP settings; after 2 back to 1 sets the flag, the
            // next 1 to 2 skips them.
            if (!SteppedBackFromStep2)
            {
                step21.SetDefaultSMTPSettings();
            }
            // Init runs on every entry, first or repeated.
            step21.Init();

        }

        void step21_BackToStep1(object sender, EventArgs e)
        {
            this.Text = "Ozeki Phone System XE Setup - Step 1";
            SteppedBackFromStep2 = true;

            step1_A1.BringToFront();
            step21.SendToBack();
            // Step 2 is re-initialised even though step 1 is now in front.
            step21.Init();
        }

        void step21_NextToStep3(object sender, EventArgs e)
        {
            step21.SendToBack();
            step31.BringToFront();

            this.Text = "Ozeki Phone System XE Setup - Step 3";
            if (!SteppedBackFromStep3)
            {
                step31.FillDataIfExist();
            }
            step31.Init();
        }

        void step31_BackToStep2(object sender, EventArgs e)
        {
            this.Text = "Ozeki Phone System XE Setup - Step 2";
            SteppedBackFromStep3 = true;

            step21.BringToFront();
            step31.SendToBack();
            step21.Init();
        }

        void messageBoxWithCheckBox_ClickOk(object sender, MessageBoxWithCheckboxEventArgs e)
        {
            // Step 3 saves details, receiving the dialog's activation choice.
            step31.SaveUserDetails(e.IsActivation);            
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close request is cancelled, whatever its source.
            e.Cancel = true;
        }

    }
}
