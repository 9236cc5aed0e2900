/*
 * Collects SMTP settings on a wizard page, tests them by sending a test e-mail, and saves them
 * through a settings service reached over a net.tcp channel. Default values come from that
 * service, or else from a domain table keyed on the user's e-mail address. The Test button
 * disables the inputs and sends the mail on a background task while a modal progress box is shown.
 * If that send fails with an SmtpException, it retries a fixed list of ports with and without SSL
 * and writes any working pair back into the fields. Editing the connection fields resets the test
 * count and disables Next until a test passes or skip is checked. Next saves the settings, builds
 * the main form's URL from the local IPv4 address and the service's port, and raises NextToStep3.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ObraRel.Helpers;
using System.Net.Mail;
using System.Threading.Tasks;
using System.Security;
using ObraRel.Properties;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using CalroLor;
using CyriVel;
using System.ServiceModel;

namespace ObraRel
{
    public partial class Step2 : UserControl
    {
        /// <summary>
        /// Settings returned by the service in SetDefaultSMTPSettings. It stays null until then,
        /// and also when the service has none. Its LocalExtension is carried into the settings that
        /// Next saves.
        /// </summary>
        private EmailSettings defaultEmailSettings;
        /// <summary>
        /// Number of test e-mails accepted since the fields last changed. Each test mail body gets
        /// this value plus one. Global_TextChanged resets it to zero, and Next passes it to
        /// SetEmailSettings.
        /// </summary>
        private int sentEmail;

        /// <summary>
        /// Only builds the controls; their starting selections are made later in Step2_Load.
        /// </summary>
        public Step2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selects the first item of each combo: no authentication, port 25 and no SSL. Index 0 of
        /// the authentication box makes its handler keep the username and password boxes disabled,
        /// and index 0 of the SSL box leaves the port alone.
        /// </summary>
        private void Step2_Load(object sender, EventArgs e)
        {
            this.Step2_CB_Authentication.SelectedIndex = 0;
            this.Step2_CB_PortNumer.SelectedIndex = 0;
            this.Step2_CB_SSl.SelectedIndex = 0;
        }
        /// <summary>
        /// Raised by OnNext after MainForm.URL has been set. Both events are raised only when a
        /// handler is attached.
        /// </summary>
        public event NextToStepEventHandler NextToStep3;
        public event NextToStepEventHandler BackToStep1;
        /// <summary>
        /// Puts keyboard focus in the SMTP server box.
        /// </summary>
        public void Init()
        {
            this.ActiveControl = Step2_TB_SmtpServerName;
        }
        /// <summary>
        /// Fills the fields with stored or guessed SMTP settings. It returns at once when
        /// MainForm.SteppedBackFromStep3 is set, so values already entered survive a return from
        /// the next page. Every exception, including a failed service call or an unknown enum name,
        /// is swallowed. Any fields set before the failure keep their new values.
        /// </summary>
        public void SetDefaultSMTPSettings()
        {
            try
            {
                if (MainForm.SteppedBackFromStep3)
                {
                    return;
                }

                ISettingsWizardService service = CreateSettingsWizardService();

                // Stored settings win over any guess. Enum values go through
                // GetStringCompatibileEnum so the text matches a combo item; for example, SSLType
                // StartTls becomes "Start TLS". The port is written after the SSL text because the
                // SSL handler overwrites the port box.
                this.defaultEmailSettings = service.GetDefaultEmailSettings();
                if (this.defaultEmailSettings != null)
                {
                    this.Step2_TB_SmtpServerName.Text = this.defaultEmailSettings.SMTPServerName;
                    this.Step2_CB_Authentication.Text = GetStringCompatibileEnum(this.defaultEmailSettings.AuthenticationType.ToString());
                    this.Step2_CB_SSl.Text = GetStringCompatibileEnum(this.defaultEmailSettings.SSLType.ToString());
                    this.Step2_TB_Username.Text = this.defaultEmailSettings.UserName;
                    this.Step2_CB_PortNumer.Text = this.defaultEmailSettings.Port.ToString();
                    this.Step2_TB_Pwd.Text = this.defaultEmailSettings.Password;
                }
                else
                {
                    string[] splitted = UserDetails.Instance.EmailAddress.Split('@');

                    if (splitted.Length > 1)
                    {
                        SMTPDefaultSettingsHelper helper = new SMTPDefaultSettingsHelper();

                        DefaultSMTPSettings setting = helper.DefaultSMTPSettings.FirstOrDefault(x => x.Domain == splitted[1]);

                        if (setting != null)
                        {
                            this.Step2_TB_SmtpServerName.Text = setting.SMTPServerName;
                            this.Step2_CB_SSl.Text = GetStringCompatibileEnum(setting.SSL.ToString());
                            this.Step2_CB_PortNumer.Text = setting.Port.ToString();
                            this.Step2_CB_Authentication.Text = GetStringCompatibileEnum(setting.AuthenticationType.ToString());
                        }
                        else
                        {
                            // No known entry, so the host is guessed by prefixing the domain; for
                            // example, "example.com" becomes "smtp.example.com".
                            this.Step2_TB_SmtpServerName.Text = string.Format("smtp.{0}", splitted[1]);
                        }
                    }

                    this.Step2_TB_SmtpServerName.Focus();
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs on the background task after the user's own settings fail with an SmtpException. It
        /// copies the credentials and the authentication choice from the UI thread, then tries
        /// ports 587, 465 and 25 with SSL, and then the same ports without SSL. It stops at the
        /// first send that succeeds. With the 20-second timeout per attempt, six failing attempts
        /// can take up to about two minutes.
        /// </summary>
        private void TrySetCorrectSMTPSettings(MessageBoxWithProgressBar mbxPB) 
        {
            try
            {
                mbxPB.Invoke(new Action(() => { mbxPB.SetLabelMessage("The given settings were not correct. Testing with the default settings."); }));
                int[] ports = new int[] { 587, 465, 25 };

                string userName = "";
                string pwd = "";
                int authSelectedIndex = 0;
                // Controls belong to the UI thread, so their values are copied out through Invoke
                // before the slow sends start.
                this.Invoke(new Action(() => { userName = this.Step2_TB_Username.Text; }));
                this.Invoke(new Action(() => { pwd = this.Step2_TB_Pwd.Text; }));
                this.Invoke(new Action(() => { authSelectedIndex = this.Step2_CB_Authentication.SelectedIndex; }));

                bool success = false;

                if (success == false)
                {
                    for (int i = 0; i < ports.Length; i++)
                    {
                        int port = ports[i];
                        mbxPB.Invoke(new Action(() => { mbxPB.SetLabelMessage("Testing - Port: " + port + "; Enable SSL: True"); }));
                        if (IterateSettings(port, true, userName, pwd, authSelectedIndex))
                        {
                            // Setting the SSL box to index 1 makes its handler write 587 into the
                            // port box, so the port that actually worked is written afterwards to
                            // win.
                            this.Invoke(new Action(() => { this.Step2_CB_SSl.Text = GetStringCompatibileEnum("StartTls"); }));
                            this.Invoke(new Action(() => { this.Step2_CB_PortNumer.Text = port.ToString(); }));
                            success = true;
                            break;
                        }
                    }
                }

                if (success == false)
                {
                    for (int i = 0; i < ports.Length; i++)
                    {
                        int port = ports[i];
                        mbxPB.Invoke(new Action(() => { mbxPB.SetLabelMessage("Testing - Port: " + port + "; Enable SSL: False"); }));
                        if (IterateSettings(port, false, userName, pwd, authSelectedIndex))
                        {
                            this.Invoke(new Action(() => { this.Step2_CB_SSl.Text = GetStringCompatibileEnum("None"); }));
                            this.Invoke(new Action(() => { this.Step2_CB_PortNumer.Text = port.ToString(); }));
                            success = true;
                            break;
                        }
                    }
                }

                // Next is enabled only after the combo writes above, because their TextChanged
                // handler disables Next and zeroes sentEmail.
                if (success)
                {
                    Step2_BUT_Next.Invoke(new Action(() => { this.Step2_BUT_Next.Enabled = true; }));
                    mbxPB.Invoke(new Action(() => { mbxPB.SetLabelMessage("Correct settings were found and required fields were filled with them."); }));
                    mbxPB.Invoke(new Action(() => { mbxPB.SetBackGround("OK"); }));
                }
                else
                {
                    mbxPB.Invoke(new Action(() => { mbxPB.SetLabelMessage("The given server or user details were not correct, please check them again."); }));
                    mbxPB.Invoke(new Action(() => { mbxPB.SetBackGround("Error"); }));
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Sends one test e-mail with the given port, SSL flag and credentials, and returns true
        /// only if Send completes; every exception maps to false. The authentication index follows
        /// the combo order. Index 0 sends empty credentials, 1 sends the plain password, and 2
        /// sends the password wrapped in a SecureString.
        /// </summary>
        private bool IterateSettings(int port, bool enableSsl, string userName, string password, int authenticationSelectedIndex) 
        {
            SmtpClient smtpClient = new SmtpClient(this.Step2_TB_SmtpServerName.Text, port);
            smtpClient.Timeout = 20000;
            smtpClient.EnableSsl = enableSsl;
            switch (authenticationSelectedIndex)
            {
                case 0:
                    smtpClient.Credentials = new NetworkCredential();
                    break;
                case 1:
                    smtpClient.Credentials = new NetworkCredential(userName, password);
                    break;
                case 2:
                    smtpClient.Credentials = new NetworkCredential(userName, GetSecuredPassword(password));
                    break;
            }

            try
            {
                // Port reported by the service, used in the mail body; 7777 is kept when the
                // service call throws.
                int defaultPortInns = 7777;
                try
                {
                    ISettingsWizardService service = CreateSettingsWizardService();

                    defaultPortInns = service.GetDefaultPort();
                }
                catch (Exception) { }

                MailMessage mail = new MailMessage(UserDetails.Instance.EmailAddress, UserDetails.Instance.EmailAddress, "Ozeki Phone System XE - Setup - Test e-mail",
                    Constants.GetTestEmailBody("Test E-mail Service", GetIpAddress() ?? "127.0.0.1", defaultPortInns, this.sentEmail + 1));

                mail.IsBodyHtml = true;

                smtpClient.Send(mail);
                // Counted only after Send returns, so a failed attempt leaves the count unchanged.
                this.sentEmail++;

                return true;
            }
            catch (SmtpException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Runs the test for the Test button. A port outside 1–65535 stops it before anything is
        /// disabled. Otherwise it builds the client from the current fields, disables the inputs
        /// and starts the send on a Task. It then blocks in ShowDialog until the progress box is
        /// closed.
        /// </summary>
        public void SMTP_Test()
        {
            string userName = this.Step2_TB_Username.Text;
            int port = TryGetPort();
            if (port == -1)
            {
                return;
            }
            SmtpClient smtpClient = new SmtpClient(this.Step2_TB_SmtpServerName.Text, port);
            // A 30-second timeout for the user's own settings, longer than the 20 seconds given to
            // each fallback attempt.
            smtpClient.Timeout = 30000; ;

            string pwd = this.Step2_TB_Pwd.Text;

            switch (this.Step2_CB_Authentication.SelectedIndex)
            {
                case 0:
                    smtpClient.Credentials = new NetworkCredential();
                    break;
                case 1:
                    smtpClient.Credentials = new NetworkCredential(userName, pwd);
                    break;
                case 2:
                    smtpClient.Credentials = new NetworkCredential(userName, GetSecuredPassword(pwd));
                    break;
            }

            // "Start TLS" and "SSL/TLS" both map to the same EnableSsl = true; index 0 turns it
            // off.
            switch (this.Step2_CB_SSl.SelectedIndex)
            {
                case 0:
                    smtpClient.EnableSsl = false;
                    break;
                case 1:
                    smtpClient.EnableSsl = true;
                    break;
                case 2:
                    smtpClient.EnableSsl = true;
                    break;
            }

            // Disabled here on the UI thread. They are re-enabled in the task's finally block and
            // again when the progress box closes.
            this.Enable_UnableControls(false);

            MessageBoxWithProgressBar mbxPB = new MessageBoxWithProgressBar();

            // The task can start before ShowDialog creates the box's window. Every update except
            // the first SetPB therefore checks IsHandleCreated and goes through Invoke when called
            // off the UI thread. Updates attempted while no handle exists are skipped.
            Task.Factory.StartNew(() =>
            {
                mbxPB.SetPB(true);
                try
                {
                    int defaultPort = 7777;
                    try
                    {
                        ISettingsWizardService service = CreateSettingsWizardService();

                        defaultPort = service.GetDefaultPort();
                    }
                    catch (Exception) { }

                    MailMessage mail = new MailMessage(UserDetails.Instance.EmailAddress, UserDetails.Instance.EmailAddress, "Ozeki Phone System XE - Setup - Test e-mail",
                        Constants.GetTestEmailBody("Test E-mail Service", GetIpAddress() ?? "127.0.0.1", defaultPort, this.sentEmail + 1));
                    mail.IsBodyHtml = true;
                    smtpClient.Send(mail);

                    this.sentEmail++;

                    // Next is enabled only after a send succeeds, here or in the fallback.
                    this.Step2_BUT_Next.Invoke(new Action(() => { this.Step2_BUT_Next.Enabled = true; }));
                    if (mbxPB.IsHandleCreated)
                    {
                        if (mbxPB.InvokeRequired)
                        {
                            mbxPB.Invoke(new Action(() => { mbxPB.SetLabelMessage("SMTP server accepted the test e-mail for delivery. SMTP server test successful."); }));
                            mbxPB.Invoke(new Action(() => { mbxPB.SetBackGround("OK"); }));
                        }
                        else
                        {
                            mbxPB.SetLabelMessage("SMTP server accepted the test e-mail for delivery. SMTP server test successful.");
                            mbxPB.SetBackGround("OK");
                        }
                    }
                }
                catch (SmtpException ex)
                {
                    // Shows the server's message, or a generic text for GeneralFailure. It then
                    // runs TrySetCorrectSMTPSettings on this same background thread, but only when
                    // the box has a window.
                    if (mbxPB.IsHandleCreated) 
                    {
                        if (mbxPB.InvokeRequired) 
                        {
                            mbxPB.Invoke(ex.StatusCode != SmtpStatusCode.GeneralFailure ? new Action(() => { mbxPB.SetLabelMessage(ex.Message); }) : new Action(() => { mbxPB.SetLabelMessage("Problem with the SMTP settings."); }));
                        }
                        else 
                        {
                            mbxPB.SetLabelMessage(ex.StatusCode == SmtpStatusCode.GeneralFailure ? "Problem with the SMTP settings." : ex.Message);
                        }

                        TrySetCorrectSMTPSettings(mbxPB);
                    }
                }
                catch (Exception ex)
                {
                    // Any other exception is shown as it is and ends the test with no fallback.
                    if (mbxPB.IsHandleCreated) 
                    {
                        if (mbxPB.InvokeRequired)
                        {
                            mbxPB.Invoke(new Action(() => { mbxPB.SetLabelMessage(ex.Message); }));
                            mbxPB.Invoke(new Action(() => { mbxPB.SetBackGround("Error"); }));
                        }
                        else
                        {
                            mbxPB.SetLabelMessage(ex.Message);
                            mbxPB.SetBackGround("Error");
                        }
                    }
                }
                finally
                {
                    // Runs after the fallback as well, so the inputs stay disabled and the
                    // progress bar keeps running until every attempt has finished.
                    this.Enable_UnableControls(true);
                    if (mbxPB.IsHandleCreated)
                    {
                        if (mbxPB.InvokeRequired)
                        {
                            mbxPB.Invoke(new Action(() => { mbxPB.SetPB(false); }));
                            mbxPB.Invoke(new Action(mbxPB.SetOKandPBVsibility));
                        }
                        else
                        {
                            mbxPB.SetPB(false);
                            mbxPB.SetOKandPBVsibility();
                        }
                    }
                }
            });
            // Closing the box re-enables the inputs even while the task is still running.
            mbxPB.Closed += new EventHandler(mbxPB_Closed);
            mbxPB.ShowDialog();
        }

        void mbxPB_Closed(object sender, EventArgs e)
        {
            this.Enable_UnableControls(true);
        }

        /// <summary>
        /// Sets the enabled state of the inputs from any thread by sending each change through
        /// Invoke. The username and password boxes are changed only when authentication is not
        /// index 0, so "No authentication" keeps them disabled after a test. The port combo, Next
        /// and the show-password box are not touched here.
        /// </summary>
        private void Enable_UnableControls(bool ToEnable)
        {
            this.Step2_TB_SmtpServerName.Invoke(new Action(() => { this.Step2_TB_SmtpServerName.Enabled = ToEnable; }));
            this.Step2_BUT_Test.Invoke(new Action(() => { this.Step2_BUT_Test.Enabled = ToEnable; }));
            this.Step2_CB_Authentication.Invoke(new Action(() => { this.Step2_CB_Authentication.Enabled = ToEnable; }));
            this.Step2_CB_SSl.Invoke(new Action(() => { this.Step2_CB_SSl.Enabled = ToEnable; }));
            this.Step2_CHB_Skip.Invoke(new Action(() => { this.Step2_CHB_Skip.Enabled = ToEnable; }));
            this.Step2_BUT_Back.Invoke(new Action(() => { this.Step2_BUT_Back.Enabled = ToEnable; }));
            bool auth = true;
            this.Step2_CB_Authentication.Invoke(new Action(() => { if (this.Step2_CB_Authentication.SelectedIndex == 0) { auth = false; } }));
            if (auth)
            {
                this.Step2_TB_Pwd.Invoke(new Action(() => { this.Step2_TB_Pwd.Enabled = ToEnable; }));
                this.Step2_TB_Username.Invoke(new Action(() => { this.Step2_TB_Username.Enabled = ToEnable; }));
            }
        }

        /// <summary>
        /// Parses the port combo text. A non-number or a value outside 1–65535 shows a message and
        /// returns -1; for example, both "70000" and "abc" give -1. Every caller stops on -1.
        /// </summary>
        private int TryGetPort()
        {
            try
            {
                int port = int.Parse(this.Step2_CB_PortNumer.Text);
                if (port < 1 || port > 65535)
                {
                    throw new Exception();
                }
                return port;
            }
            catch (Exception)
            {
                MessageBox.Show("Please set the port number between 1 and 65535!");
            }
            return -1;
        }

        /// <summary>
        /// Copies each character of the plain text into a new SecureString for the "Encrypted
        /// password" choice. An empty string gives an empty SecureString.
        /// </summary>
        public static SecureString GetSecuredPassword(string plainPassword)
        {
            SecureString ss = new SecureString();

            foreach (char c in plainPassword)
            {
                ss.AppendChar(c);
            }

            return ss;
        }

        /// <summary>
        /// Maps combo item text to the enum member names that Next passes to Enum.Parse; it is the
        /// inverse of GetStringCompatibileEnum. Text matching no item throws ArgumentException,
        /// which Next shows as a message.
        /// </summary>
        private string GetEnumCompatibileString(string input)
        {
            switch (input)
            {
                case "No authentication":
                    return "NoAuthentication";
                case "Plain password":
                    return "PlainPassword";
                case "Encrypted password":
                    return "EncryptedPassword";
                case "None":
                    return "None";
                case "Start TLS":
                    return "StartTls";
                case "SSL/TLS":
                    return "SslTls";
                default:
                    throw new ArgumentException("Not supported enum member");
            }
        }

        /// <summary>
        /// Maps enum member names from the service or the domain table to combo item text; for
        /// example, "SslTls" becomes "SSL/TLS". An unknown name throws.
        /// </summary>
        private string GetStringCompatibileEnum(string input)
        {
            switch (input)
            {
                case "NoAuthentication":
                    return "No authentication";
                case "PlainPassword":
                    return "Plain password";
                case "EncryptedPassword":
                    return "Encrypted password";
                case "None":
                    return "None";
                case "SslTls":
                    return "SSL/TLS";
                case "StartTls":
                    return "Start TLS";
                default:
                    throw new ArgumentException("Not supported enum member");
            }
        }

        /// <summary>
        /// Calls MakeDefaultAPIExtension on the service first, even when skipping. With skip
        /// checked it moves on at once. Otherwise it checks the port, builds an EmailSettings from
        /// the fields with the password as plain text, stores it in MainForm.EmailSettings and
        /// sends it with the test count to the service. Any failure shows a message and keeps the
        /// user on this page.
        /// </summary>
        private void Step2_BUT_Next_Click(object sender, EventArgs e)
        {
            try
            {
                CalroLor.ISettingsWizardService service = CreateSettingsWizardService();

                service.MakeDefaultAPIExtension();

                if (this.Step2_CHB_Skip.Checked)
                {
                    this.OnNext(EventArgs.Empty);
                    return;
                }
                int port = TryGetPort();
                if (port == -1)
                {
                    return;
                }

                string localExtension = null;

                // LocalExtension comes only from the stored settings. It stays null when the
                // defaults came from the domain table or were never loaded.
                if (this.defaultEmailSettings != null) 
                {
                    localExtension = this.defaultEmailSettings.LocalExtension;
                }

                CalroLor.EmailSettings settings = new CalroLor.EmailSettings(this.Step2_TB_SmtpServerName.Text,
                    TryGetPort(),
                    (CalroLor.ConfigEnums.AuthenticationType)Enum.Parse(typeof(CalroLor.ConfigEnums.AuthenticationType), GetEnumCompatibileString(this.Step2_CB_Authentication.Text)),
                    (CalroLor.ConfigEnums.SSLType)Enum.Parse(typeof(CalroLor.ConfigEnums.SSLType), GetEnumCompatibileString(this.Step2_CB_SSl.Text)),
                    this.Step2_TB_Username.Text, this.Step2_TB_Pwd.Text, localExtension);

                MainForm.EmailSettings = settings;
                service.SetEmailSettings(settings, this.sentEmail);
            }
            catch (EndpointNotFoundException ex)
            {
                MessageBox.Show("Could not connect to Ozeki Phone System." + "\n" + ex.Message);
                return;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
            this.OnNext(EventArgs.Empty);
        }

        private void Step2_BUT_Back_Click(object sender, EventArgs e)
        {
            this.OnBack(EventArgs.Empty);
        }

        private void Step2_BUT_Test_Click(object sender, EventArgs e)
        {
            this.SMTP_Test();
        }

        /// <summary>
        /// Checking skip enables Next without a test. Unchecking disables Next, so a test has to
        /// pass again.
        /// </summary>
        private void Step2_CHB_Skip_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Step2_CHB_Skip.CheckState == CheckState.Checked)
            {
                this.Step2_BUT_Next.Enabled = true;
                return;
            }
            this.Step2_BUT_Next.Enabled = false;
        }

        /// <summary>
        /// Wired to TextChanged of the server, port, SSL, authentication, username and password
        /// fields. Any edit zeroes the test count and disables Next unless skip is checked, so an
        /// enabled Next means the current values passed a test.
        /// </summary>
        private void Global_TextChanged(object sender, EventArgs e)
        {
            this.sentEmail = 0;
            if (this.Step2_BUT_Next.Enabled && this.Step2_CHB_Skip.CheckState != CheckState.Checked)
            {
                this.Step2_BUT_Next.Enabled = false;
            }
        }

        /// <summary>
        /// "No authentication" (index 0) disables the credential boxes and the show-password box;
        /// the other two choices enable them.
        /// </summary>
        private void Step2_CB_Authentication_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.Step2_CB_Authentication.SelectedIndex == 0)
            {
                this.Step2_TB_Username.Enabled = false;
                this.Step2_TB_Pwd.Enabled = false;
                this.Step2_CHB_SeeIt.Enabled = false;
                return;
            }
            this.Step2_TB_Username.Enabled = true;
            this.Step2_TB_Pwd.Enabled = true;
            this.Step2_CHB_SeeIt.Enabled = true;
        }

        /// <summary>
        /// Choosing "Start TLS" puts 587 in the port box, and "SSL/TLS" puts 465; "None" leaves the
        /// port as it is. Code that sets both the SSL mode and the port must set the port
        /// afterwards.
        /// </summary>
        private void Step2_CB_SSL_SelectedIndexChanged(object sender, EventArgs e)
        {
            switch (this.Step2_CB_SSl.SelectedIndex)
            {
                case 1:
                    this.Step2_CB_PortNumer.Text = "587";
                    break;
                case 2:
                    this.Step2_CB_PortNumer.Text = "465";
                    break;
            }
        }

        /// <summary>
        /// Shows the password in clear while the box is checked and masks it when unchecked; the
        /// indeterminate state changes nothing.
        /// </summary>
        private void Step2_CHB_SeeIt_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Step2_CHB_SeeIt.CheckState == CheckState.Checked)
            {
                this.Step2_TB_Pwd.UseSystemPasswordChar = false;
                return;
            }
            if (this.Step2_CHB_SeeIt.CheckState == CheckState.Unchecked)
            {
                this.Step2_TB_Pwd.UseSystemPasswordChar = true;
            }
        }

        private void OnNext(EventArgs eventArgs)
        {
            int defaultPort = 0;
            try 
            {
                ISettingsWizardService service = CreateSettingsWizardService();

                defaultPort = service.GetDefaultPort();
            }
            catch (Exception) { defaultPort = 7777; }

            MainForm.URL = "http://" + (GetIpAddress() ?? "127.0.0.1") + ":" + defaultPort;

            if (this.NextToStep3 != null)
            {
                this.NextToStep3(this, eventArgs);
            }
        }

        private void OnBack(EventArgs eventArgs)
        {
            if (this.BackToStep1 != null)
            {
                this.BackToStep1(this, eventArgs);
            }
        }
        public static string GetIpAddress()
        {
            try
            {
                if (!NetworkInterface.GetIsNetworkAvailable())
                {
                    return null;
                }
                IPHostEntry ipHostEntry = Dns.GetHostEntry(Dns.GetHostName());
                IPAddress iPAddress = ipHostEntry.AddressList.FirstOrDefault<IPAddress>((IPAddress ip) => ip.AddressFamily == AddressFamily.InterNetwork);
                if (iPAddress == null)
                {
                    return null;
                }
                return iPAddress.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Created once on first use and then reused; each call to CreateSettingsWizardService
        /// opens a new channel from it.
        /// </summary>
        ChannelFactory<ISettingsWizardService> factory;

        /// <summary>
        /// On first use, builds a ChannelFactory for a net.tcp endpoint on localhost port 32103,
        /// with the interface's full type name as the path. Every call returns a new channel proxy.
        /// Calls on the proxy throw when nothing listens there, and every caller catches that.
        /// </summary>
        private ISettingsWizardService CreateSettingsWizardService()
        {
            if (this.factory == null)
            {
                this.factory = new ChannelFactory<ISettingsWizardService>(new NetTcpBinding(), "net.tcp://localhost:32103/" + typeof(ISettingsWizardService).FullName);
            }

            return this.factory.CreateChannel();
        }
    }
}
