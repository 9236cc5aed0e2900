/*
 * A first wizard step in which the user names the admin account, sets a password, confirmation,
 * names and e-mail, and the step sends these to a local settings service. Every text change
 * re-runs validation that enables the Next button and updates the check icons and strength bar. On
 * load, IsUpgrade asks the same service for the existing admin data and pre-fills the form when a
 * non-default account is found. Clicking Next creates the user over the service, copies the
 * entered values into UserDetails and MainForm, then raises NextToStep2 so the host can move on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text.RegularExpressions;
using CalroLor;
using ObraRel.Properties;

namespace ObraRel
{
    public class Step1_A : UserControl
    {
        /// <summary>
        /// Backing field for NextToStep2, updated only through the lock-free add and remove
        /// accessors below.
        /// </summary>
        private NextToStepEventHandler nextToStep2;
        /// <summary>
        /// Modal dialog that TestingIsRegistered shows when an existing account has been loaded.
        /// </summary>
        public MessageBoxUpdate MessageBoxWithUpdate = new MessageBoxUpdate();
        /// <summary>
        /// Controls whether e-mail edits toggle the OK and error icons; BlockControls turns it off
        /// before clearing the e-mail box.
        /// </summary>
        private bool EmailCheckerEnabled;

        /// <summary>
        /// Typing this exact text into the e-mail box bypasses validation and takes the
        /// default-account path in the Next click handler.
        /// </summary>
        private readonly string skipWord;

        private IContainer components;
        private TextBox Step1A_TB_UserName;
        private TextBox Step1A_TB_Pwd;
        private TextBox Step1A_TB_PwdAgain;
        private ProgressBar Step1A_PB_PwdStrength;
        private Button Step1A_BUT_Next;
        private PictureBox Step1_PictureBox_CheckPassOne;
        private PictureBox Step1_PictureBox_CheckPassTwo;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private PictureBox Step1_PictureBox_CheckEmailOK;
        private PictureBox Step1_PictureBox_CheckEmailError;
        private CheckBox Step1A_CHB_SeeIt;
        private Label label8;
        private Label label9;
        private TextBox Step1_TB_LastName;
        private TextBox Step1_TB_FirstName;
        private TextBox Step1A_TB_Email;

        public Step1_A()
        {
            InitializeComponent();
            EmailCheckerEnabled = true;
            VisibleChanged += Step1_A_VisibleChanged;
            skipWord = "#ozekiSkip";
        }

        public void Init()
        {

        }

        void Step1_A_VisibleChanged(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Shows the dialog only when IsUpgrade found and loaded a non-default account, then
        /// returns focus to the password box.
        /// </summary>
        public void TestingIsRegistered()
        {
            if (IsUpgrade())
            {
                MessageBoxWithUpdate.ShowDialog();
                ActiveControl = Step1A_TB_Pwd;
            }
        }

        public string GetUserName()
        {
            return Step1A_TB_UserName.Text;
        }

        /// <summary>
        /// Returns the raw text; the Next click handler trims it before creating the user, so the
        /// two can differ by surrounding spaces.
        /// </summary>
        public string GetPassword()
        {
            return Step1A_TB_Pwd.Text;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, a fresh install means a null username or the
        /// default name together with the default password. Either of these focuses the password
        /// box and returns false. Otherwise the form is filled from the service and true is
        /// returned. Any exception, such as an unreachable service, also yields false.
        /// </summary>
        private bool IsUpgrade()
        {
            try
            {
                ChannelFactory<ISettingsWizardService> factory = new ChannelFactory<ISettingsWizardService>(new NetTcpBinding(), "net.tcp://localhost:32103/" + typeof(ISettingsWizardService).FullName);
                ISettingsWizardService proxy = factory.CreateChannel();
                AdminInfo info = proxy.GetDefaultAdminInfo();
                
                if (info.Username == null || info.Username == "admin" && info.Password == "12345")
                {
                    Step1A_TB_Pwd.Focus();
                    return false;
                }
                else
                {
                    Step1_TB_FirstName.Text = info.FirstName;
                    Step1_TB_LastName.Text = info.LastName;
                    Step1A_TB_Pwd.Text = info.Password;
                    Step1A_TB_PwdAgain.Text = info.Password;
                    Step1A_TB_Email.Text = info.EmailAddress;
                    Step1A_TB_UserName.Text = info.Username;

                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Turns the step into a finish screen. The checker flag is cleared first so clearing the
        /// e-mail does not toggle its icons. Next is enabled after the clear because the clear
        /// fires Global_TextChanged, which disables the button for an empty e-mail.
        /// </summary>
        public void BlockControls()
        {
            EmailCheckerEnabled = false;
            Step1A_TB_UserName.Enabled = false;
            Step1A_TB_Email.Enabled = false;
            Step1A_TB_Pwd.Enabled = false;
            Step1A_TB_PwdAgain.Enabled = false;
            Step1A_TB_Email.Enabled = false;
            Step1A_CHB_SeeIt.Enabled = false;

            Step1A_TB_Email.Text = "";

            Step1A_BUT_Next.Enabled = true;
            Step1A_BUT_Next.Text = "Finish";
        }

        /// <summary>
        /// The three branches are checked in order and do not return early, so whether later
        /// branches still run depends on whether MainForm.Exit stops execution.
        /// </summary>
        private void BUT_Step1A_Next_Click(object sender, EventArgs e)
        {
            if (Step1A_BUT_Next.Text=="Finish")
            {
                MainForm.Exit();
            }
            if (Step1A_TB_Email.Text.Equals(skipWord))
            {
                // The address is written into the box because CreateUser reads the e-mail from it.
                Step1A_TB_Email.Text = "info@evdano.hu";
                if (CreateUser("admin", "12345"))
                {
                    MainForm.Exit();
                }
            }
            // Names and password are trimmed here, so stray spaces never reach the service.
            if (CreateUser(Step1A_TB_UserName.Text.Trim(), Step1A_TB_Pwd.Text.Trim()))
            {
                var user = UserDetails.Instance;
                user.EmailAddress = Step1A_TB_Email.Text;

                OnNext(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wired to both password boxes. The first icon shows Ok once the password has at least 5
        /// characters. The second shows Ok only when the two entries also match and the first icon
        /// is visible.
        /// </summary>
        private void Step1A_TB_Pwd_TextChanged(object sender, EventArgs e)
        {
            CalcPoints();
            Global_TextChanged(null, null);


            bool passwordsMatch = Step1A_TB_Pwd.Text.Length >= 5 && Step1A_TB_Pwd.Text == Step1A_TB_PwdAgain.Text  ;
            bool passwordLongEnough = Step1A_TB_Pwd.Text.Length >= 5 ;

            bool passwordAgainOk = Step1_PictureBox_CheckPassOne.Visible == true ? passwordsMatch : false;

            Step1_PictureBox_CheckPassOne.Image = passwordLongEnough ? Resources.Ok : Resources.Error;
            Step1_PictureBox_CheckPassTwo.Image = passwordAgainOk ? Resources.Ok : Resources.Error;
        }

        /// <summary>
        /// Score is length times 4, multiplied by a factor that starts at 1 and gains one each for
        /// lowercase, uppercase and digits. For example, "Abc12" gives 20 × 4 = 80 and "abcdefgh"
        /// gives 32 × 2 = 64. The result is capped at 100 to stay within the bar's default maximum.
        /// </summary>
        private void CalcPoints()
        {
            var pwd = Step1A_TB_Pwd.Text;

            int points = 0;
            var min = 1;
            points += pwd.Length * 4;
            if (pwd != pwd.ToUpperInvariant())
                ++min;
            if (pwd != pwd.ToLowerInvariant())
                ++min;
            if (pwd.Contains("0") ||
                pwd.Contains("1") ||
                pwd.Contains("2") ||
                pwd.Contains("3") ||
                pwd.Contains("4") ||
                pwd.Contains("5") ||
                pwd.Contains("6") ||
                pwd.Contains("7") ||
                pwd.Contains("8") ||
                pwd.Contains("9"))
                ++min;

            var progress = points * min;
            Step1A_PB_PwdStrength.Value = Math.Min(progress, 100);
        }

        /// <summary>
        /// Returns false without contacting the service when either argument is null or empty. A
        /// service error is shown in a message box and also returns false.
        /// </summary>
        private bool CreateUser(string user, string newPassword)
        {
            try
            {
                if (!string.IsNullOrEmpty(newPassword) && !string.IsNullOrEmpty(user))
                {
                    var pipeFactory = new ChannelFactory<ISettingsWizardService>(new NetTcpBinding(), "net.tcp://localhost:32103/" + typeof(ISettingsWizardService).FullName);
                    ISettingsWizardService serviceProxy = pipeFactory.CreateChannel();
                    serviceProxy.CreateUser(user, newPassword, Step1A_TB_Email.Text, Step1_TB_FirstName.Text, Step1_TB_LastName.Text);
                    return true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Next is enabled only for a password of 5 or more characters that matches its
        /// confirmation, a username longer than 2 characters and an e-mail accepted by
        /// IsValidEmail. The skip word overrides all of these.
        /// </summary>
        private void Global_TextChanged(object sender, EventArgs e)
        {
            var valid = Step1A_TB_Pwd.Text.Length >= 5 && Step1A_TB_Pwd.Text == Step1A_TB_PwdAgain.Text &&
                        Step1A_TB_UserName.Text.Length > 2 &&
                        IsValidEmail(Step1A_TB_Email.Text);

            Step1A_BUT_Next.Enabled = valid;
            if (Step1A_TB_Email.Text.Equals(skipWord))
            {
                Step1A_BUT_Next.Enabled = true;
            }
        }

        private bool IsValidEmail(string email)
        {

            var match = Regex.Match(email, @"^.*@.*\.[^0-9].@*");
            if (match.Success)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Publishes the form values to the shared UserDetails and MainForm before notifying
        /// listeners. The handler is copied to a local first, so a concurrent removal cannot null
        /// it between the check and the call.
        /// </summary>
        private void OnNext(EventArgs eventArgs)
        {
            UserDetails user = UserDetails.Instance;
            user.FirstName = Step1_TB_FirstName.Text;
            user.LastName = Step1_TB_LastName.Text;
            user.EmailAddress = Step1A_TB_Email.Text;
            MainForm.Username = Step1A_TB_UserName.Text;
            MainForm.Password = Step1A_TB_Pwd.Text;

            var handler = nextToStep2;
            if (handler != null)
                handler(this, eventArgs);
        }

        public event NextToStepEventHandler NextToStep2
        {
            // Compare-and-swap loop: if another thread replaced the field between the read and
            // CompareExchange, the returned value differs from x and the combine is retried on the
            // new list.
            add
            {
                var handler = nextToStep2;
                NextToStepEventHandler x;
                do
                {
                    x = handler;
                    var newHandler = (NextToStepEventHandler)Delegate.Combine(x, value);
                    handler = Interlocked.CompareExchange(ref nextToStep2, newHandler, x);
                } while (handler != x);
            }
            remove
            {
                var handler = nextToStep2;
                NextToStepEventHandler x;
                do
                {
                    x = handler;
                    var newHandler = (NextToStepEventHandler)Delegate.Remove(x, value);
                    handler = Interlocked.CompareExchange(ref nextToStep2, newHandler, x);
                } while (handler != x);
            }
        }

        /// <summary>
        /// Validation runs even while the checker is disabled, so the Next button state stays
        /// current.
        /// </summary>
        private void Step1A_TB_Email_TextChanged(object sender, EventArgs e)
        {
            Global_TextChanged(null, null);

            if (EmailCheckerEnabled)
            {
                if (IsValidEmail(Step1A_TB_Email.Text))
                {
                    Step1_PictureBox_CheckEmailError.Visible = false;
                    Step1_PictureBox_CheckEmailOK.Visible = true;
                }
                else
                {
                    Step1_PictureBox_CheckEmailError.Visible = true;
                    Step1_PictureBox_CheckEmailOK.Visible = false;
                }
            }
        }

        /// <summary>
        /// Only the checked and unchecked states change the masking; an indeterminate state leaves
        /// both boxes as they are.
        /// </summary>
        private void Step1A_CHB_SeeIt_CheckedChanged(object sender, EventArgs e)
        {
            if (Step1A_CHB_SeeIt.CheckState == CheckState.Checked)
            {
                Step1A_TB_Pwd.UseSystemPasswordChar = false;
                Step1A_TB_PwdAgain.UseSystemPasswordChar = false;
            }
            else if (Step1A_CHB_SeeIt.CheckState == CheckState.Unchecked)
            {
                Step1A_TB_Pwd.UseSystemPasswordChar = true;
                Step1A_TB_PwdAgain.UseSystemPasswordChar = true;
            }
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The username box is read-only with a default value, so only IsUpgrade replaces it. Next
        /// starts disabled until validation passes. Both password boxes share one TextChanged
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.Step1A_TB_UserName = new TextBox();
            this.Step1A_TB_Email = new TextBox();
            this.Step1A_TB_Pwd = new TextBox();
            this.Step1A_TB_PwdAgain = new TextBox();
            this.Step1A_PB_PwdStrength = new ProgressBar();
            this.Step1A_BUT_Next = new Button();
            this.Step1_PictureBox_CheckPassOne = new PictureBox();
            this.Step1_PictureBox_CheckPassTwo = new PictureBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.label6 = new Label();
            this.label7 = new Label();
            this.Step1_PictureBox_CheckEmailOK = new PictureBox();
            this.Step1_PictureBox_CheckEmailError = new PictureBox();
            this.Step1A_CHB_SeeIt = new CheckBox();
            this.label8 = new Label();
            this.label9 = new Label();
            this.Step1_TB_LastName = new TextBox();
            this.Step1_TB_FirstName = new TextBox();
            ((ISupportInitialize)(this.Step1_PictureBox_CheckPassOne)).BeginInit();
            ((ISupportInitialize)(this.Step1_PictureBox_CheckPassTwo)).BeginInit();
            ((ISupportInitialize)(this.Step1_PictureBox_CheckEmailOK)).BeginInit();
            ((ISupportInitialize)(this.Step1_PictureBox_CheckEmailError)).BeginInit();
            this.SuspendLayout();
            // 
            // Step1A_TB_UserName
            // 
            this.Step1A_TB_UserName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.Step1A_TB_UserName.Location = new Point(312, 190);
            this.Step1A_TB_UserName.Name = "Step1A_TB_UserName";
            this.Step1A_TB_UserName.ReadOnly = true;
            this.Step1A_TB_UserName.Size = new Size(90, 20);
            this.Step1A_TB_UserName.TabIndex = 0;
            this.Step1A_TB_UserName.Text = "admin";
            this.Step1A_TB_UserName.TextChanged += new EventHandler(this.Global_TextChanged);
            // 
            // Step1A_TB_Email
            // 
            this.Step1A_TB_Email.Location = new Point(312, 318);
            this.Step1A_TB_Email.Name = "Step1A_TB_Email";
            this.Step1A_TB_Email.Size = new Size(145, 20);
            this.Step1A_TB_Email.TabIndex = 5;
            this.Step1A_TB_Email.TextChanged += new EventHandler(this.Step1A_TB_Email_TextChanged);
            // 
            // Step1A_TB_Pwd
            // 
            this.Step1A_TB_Pwd.Location = new Point(312, 215);
            this.Step1A_TB_Pwd.Name = "Step1A_TB_Pwd";
            this.Step1A_TB_Pwd.Size = new Size(90, 20);
            this.Step1A_TB_Pwd.TabIndex = 1;
            this.Step1A_TB_Pwd.UseSystemPasswordChar = true;
            this.Step1A_TB_Pwd.TextChanged += new EventHandler(this.Step1A_TB_Pwd_TextChanged);
            // 
            // Step1A_TB_PwdAgain
            // 
            this.Step1A_TB_PwdAgain.Location = new Point(312, 240);
            this.Step1A_TB_PwdAgain.Name = "Step1A_TB_PwdAgain";
            this.Step1A_TB_PwdAgain.Size = new Size(90, 20);
            this.Step1A_TB_PwdAgain.TabIndex = 2;
            this.Step1A_TB_PwdAgain.UseSystemPasswordChar = true;
            this.Step1A_TB_PwdAgain.TextChanged += new EventHandler(this.Step1A_TB_Pwd_TextChanged);
            // 
            // Step1A_PB_PwdStrength
            // 
            this.Step1A_PB_PwdStrength.Location = new Point(27, 351);
            this.Step1A_PB_PwdStrength.Name = "Step1A_PB_PwdStrength";
            this.Step1A_PB_PwdStrength.Size = new Size(312, 23);
            this.Step1A_PB_PwdStrength.TabIndex = 4;
            // 
            // Step1A_BUT_Next
            // 
            this.Step1A_BUT_Next.Enabled = false;
            this.Step1A_BUT_Next.Location = new Point(398, 351);
            this.Step1A_BUT_Next.Name = "Step1A_BUT_Next";
            this.Step1A_BUT_Next.Size = new Size(84, 23);
            this.Step1A_BUT_Next.TabIndex = 6;
            this.Step1A_BUT_Next.Text = "Next";
            this.Step1A_BUT_Next.UseVisualStyleBackColor = true;
            this.Step1A_BUT_Next.Click += new EventHandler(this.BUT_Step1A_Next_Click);
            // 
            // Step1_PictureBox_CheckPassOne
            // 
            this.Step1_PictureBox_CheckPassOne.BackColor = Color.Transparent;
            this.Step1_PictureBox_CheckPassOne.Image = Resources.Error;
            this.Step1_PictureBox_CheckPassOne.Location = new Point(403, 215);
            this.Step1_PictureBox_CheckPassOne.Name = "Step1_PictureBox_CheckPassOne";
            this.Step1_PictureBox_CheckPassOne.Size = new Size(23, 21);
            this.Step1_PictureBox_CheckPassOne.TabIndex = 7;
            this.Step1_PictureBox_CheckPassOne.TabStop = false;
            // 
            // Step1_PictureBox_CheckPassTwo
            // 
            this.Step1_PictureBox_CheckPassTwo.BackColor = Color.Transparent;
            this.Step1_PictureBox_CheckPassTwo.Image = Resources.Error;
            this.Step1_PictureBox_CheckPassTwo.Location = new Point(403, 239);
            this.Step1_PictureBox_CheckPassTwo.Name = "Step1_PictureBox_CheckPassTwo";
            this.Step1_PictureBox_CheckPassTwo.Size = new Size(23, 21);
            this.Step1_PictureBox_CheckPassTwo.TabIndex = 8;
            this.Step1_PictureBox_CheckPassTwo.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(182, 105);
            this.label1.Name = "label1";
            this.label1.Size = new Size(174, 25);
            this.label1.TabIndex = 9;
            this.label1.Text = "Create Account";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.Gainsboro;
            this.label2.Location = new Point(184, 131);
            this.label2.Name = "label2";
            this.label2.Size = new Size(312, 52);
            this.label2.TabIndex = 10;
            this.label2.Text = "Please create a password for Ozeki Phone System XE\r\nadmin account. The password must be a minimum\r\nof 5 characters, and should include both lower\r\nand upper case letters.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new Point(185, 193);
            this.label3.Name = "label3";
            this.label3.Size = new Size(63, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Username";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new Point(185, 321);
            this.label4.Name = "label4";
            this.label4.Size = new Size(78, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Admin e-mail";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new Point(185, 218);
            this.label5.Name = "label5";
            this.label5.Size = new Size(101, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Create password";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new Point(185, 243);
            this.label6.Name = "label6";
            this.label6.Size = new Size(106, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Confirm password";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = SystemColors.ControlDarkDark;
            this.label7.Location = new Point(24, 331);
            this.label7.Name = "label7";
            this.label7.Size = new Size(135, 16);
            this.label7.TabIndex = 15;
            this.label7.Text = "Password strength";
            // 
            // Step1_PictureBox_CheckEmailOK
            // 
            this.Step1_PictureBox_CheckEmailOK.BackColor = Color.Transparent;
            this.Step1_PictureBox_CheckEmailOK.Image = Resources.Ok;
            this.Step1_PictureBox_CheckEmailOK.Location = new Point(460, 317);
            this.Step1_PictureBox_CheckEmailOK.Name = "Step1_PictureBox_CheckEmailOK";
            this.Step1_PictureBox_CheckEmailOK.Size = new Size(23, 21);
            this.Step1_PictureBox_CheckEmailOK.TabIndex = 7;
            this.Step1_PictureBox_CheckEmailOK.TabStop = false;
            this.Step1_PictureBox_CheckEmailOK.Visible = false;
            // 
            // Step1_PictureBox_CheckEmailError
            // 
            this.Step1_PictureBox_CheckEmailError.BackColor = Color.Transparent;
            this.Step1_PictureBox_CheckEmailError.Image = Resources.Error;
            this.Step1_PictureBox_CheckEmailError.Location = new Point(460, 317);
            this.Step1_PictureBox_CheckEmailError.Name = "Step1_PictureBox_CheckEmailError";
            this.Step1_PictureBox_CheckEmailError.Size = new Size(23, 21);
            this.Step1_PictureBox_CheckEmailError.TabIndex = 7;
            this.Step1_PictureBox_CheckEmailError.TabStop = false;
            this.Step1_PictureBox_CheckEmailError.Visible = false;
            // 
            // Step1A_CHB_SeeIt
            // 
            this.Step1A_CHB_SeeIt.AutoSize = true;
            this.Step1A_CHB_SeeIt.BackColor = Color.Transparent;
            this.Step1A_CHB_SeeIt.Location = new Point(428, 217);
            this.Step1A_CHB_SeeIt.Name = "Step1A_CHB_SeeIt";
            this.Step1A_CHB_SeeIt.Size = new Size(53, 17);
            this.Step1A_CHB_SeeIt.TabIndex = 20;
            this.Step1A_CHB_SeeIt.Tag = "";
            this.Step1A_CHB_SeeIt.Text = "Show";
            this.Step1A_CHB_SeeIt.UseVisualStyleBackColor = false;
            this.Step1A_CHB_SeeIt.CheckedChanged += new EventHandler(this.Step1A_CHB_SeeIt_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Transparent;
            this.label8.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new Point(185, 295);
            this.label8.Name = "label8";
            this.label8.Size = new Size(67, 13);
            this.label8.TabIndex = 212;
            this.label8.Text = "Last Name";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = Color.Transparent;
            this.label9.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new Point(185, 269);
            this.label9.Name = "label9";
            this.label9.Size = new Size(67, 13);
            this.label9.TabIndex = 211;
            this.label9.Text = "First Name";
            // 
            // Step1_TB_LastName
            // 
            this.Step1_TB_LastName.Location = new Point(312, 292);
            this.Step1_TB_LastName.Name = "Step1_TB_LastName";
            this.Step1_TB_LastName.Size = new Size(145, 20);
            this.Step1_TB_LastName.TabIndex = 4;
            // 
            // Step1_TB_FirstName
            // 
            this.Step1_TB_FirstName.Location = new Point(312, 266);
            this.Step1_TB_FirstName.Name = "Step1_TB_FirstName";
            this.Step1_TB_FirstName.Size = new Size(145, 20);
            this.Step1_TB_FirstName.TabIndex = 3;
            // 
            // Step1_A
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Resources.pbx_gui_installer_form_step1_v2_NoFrame_Blank;
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.Step1_TB_LastName);
            this.Controls.Add(this.Step1_TB_FirstName);
            this.Controls.Add(this.Step1A_CHB_SeeIt);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Step1_PictureBox_CheckPassTwo);
            this.Controls.Add(this.Step1_PictureBox_CheckEmailError);
            this.Controls.Add(this.Step1_PictureBox_CheckEmailOK);
            this.Controls.Add(this.Step1_PictureBox_CheckPassOne);
            this.Controls.Add(this.Step1A_BUT_Next);
            this.Controls.Add(this.Step1A_PB_PwdStrength);
            this.Controls.Add(this.Step1A_TB_PwdAgain);
            this.Controls.Add(this.Step1A_TB_Pwd);
            this.Controls.Add(this.Step1A_TB_Email);
            this.Controls.Add(this.Step1A_TB_UserName);
            this.Name = "Step1_A";
            this.Size = new Size(495, 382);
            ((ISupportInitialize)(this.Step1_PictureBox_CheckPassOne)).EndInit();
            ((ISupportInitialize)(this.Step1_PictureBox_CheckPassTwo)).EndInit();
            ((ISupportInitialize)(this.Step1_PictureBox_CheckEmailOK)).EndInit();
            ((ISupportInitialize)(this.Step1_PictureBox_CheckEmailError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    /// <summary>
    /// Signature used by NextToStep2 to signal that the step has finished.
    /// </summary>
    public delegate void NextToStepEventHandler(Object sender, EventArgs e);

}
