using System;
using System.Drawing;
using System.ServiceModel;
using System.Windows.Forms;
using CalroLor;

namespace ObraRel
{
    /// <summary>
    /// Step 3: the company's details, saved on the server (SaveUserDetails) when the wizard finishes.
    /// </summary>
    public class Step3 : UserControl
    {
        private readonly TextBox company = new TextBox();
        private readonly TextBox phone = new TextBox();
        private readonly TextBox companyEmail = new TextBox();
        private readonly TextBox country = new TextBox();
        public MessageBoxWithCheckbox messageBoxWithCheckBox = new MessageBoxWithCheckbox();

        public event NextToStepEventHandler BackToStep2;

        public Step3()
        {
            int y = 60;
            foreach (var field in new[] { Tuple.Create("Company:", company), Tuple.Create("Phone number:", phone), Tuple.Create("Company e-mail:", companyEmail), Tuple.Create("Country:", country) })
            {
                Controls.Add(new Label { Text = field.Item1, Location = new Point(40, y + 3), Size = new Size(130, 20), BackColor = Color.Transparent });
                field.Item2.Location = new Point(180, y);
                field.Item2.Size = new Size(260, 20);
                Controls.Add(field.Item2);
                y += 40;
            }
            var back = new Button { Text = "Back", Location = new Point(280, 330), Size = new Size(80, 28) };
            back.Click += (s, e) => { var handler = BackToStep2; if (handler != null) handler(this, EventArgs.Empty); };
            var finish = new Button { Text = "Finish", Location = new Point(370, 330), Size = new Size(80, 28) };
            finish.Click += (s, e) => messageBoxWithCheckBox.ShowDialog();
            Controls.Add(back);
            Controls.Add(finish);
        }

        private static ISettingsWizardService CreateService()
        {
            var factory = new ChannelFactory<ISettingsWizardService>(new NetTcpBinding(), "net.tcp://localhost:32103/" + typeof(ISettingsWizardService).FullName);
            return factory.CreateChannel();
        }

        /// <summary>
        /// Fills the fields with the details saved on the server earlier, if any.
        /// </summary>
        public void FillDataIfExist()
        {
            try
            {
                var details = CreateService().GetUserDetails();
                if (details == null)
                    return;
                company.Text = details.Company;
                phone.Text = details.PhoneNum;
                companyEmail.Text = details.CompanyEmail;
                country.Text = details.Country;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        public void Init()
        {
            try
            {
                if (string.IsNullOrEmpty(country.Text))
                    country.Text = CreateService().GetCountryFromWindows();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            ActiveControl = company;
        }

        /// <summary>
        /// Saves the details (sent on for activation if asked) and ends the wizard.
        /// </summary>
        public void SaveUserDetails(bool isActivation)
        {
            try
            {
                var user = UserDetails.Instance;
                CreateService().SaveUserDetails(new UserDetailsSettings(company.Text, phone.Text, companyEmail.Text, country.Text, user.LastName, user.FirstName), isActivation);
                MainForm.Exit();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
