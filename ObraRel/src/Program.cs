using System;
using System.Windows.Forms;

namespace ObraRel
{
    static class Program
    {
        /// <summary>
        /// Starts the setup wizard; it ends through MainForm.Exit (Environment.Exit).
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }
    }

    /// <summary>
    /// The answer of a message box: whether the user asked for activation.
    /// </summary>
    public class MessageBoxWithCheckboxEventArgs : EventArgs
    {
        public MessageBoxWithCheckboxEventArgs(bool isActivation)
        {
            IsActivation = isActivation;
        }

        public bool IsActivation { get; private set; }
    }

    /// <summary>
    /// The administrator's details entered in step 1, used by the later steps.
    /// </summary>
    public class UserDetails
    {
        private static readonly UserDetails instance = new UserDetails();

        public static UserDetails Instance
        {
            get { return instance; }
        }

        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
