namespace ObraRel
{
    partial class Step2
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Step2_TB_SmtpServerName = new System.Windows.Forms.TextBox();
            this.Step2_CB_PortNumer = new System.Windows.Forms.ComboBox();
            this.Step2_CB_SSl = new System.Windows.Forms.ComboBox();
            this.Step2_CB_Authentication = new System.Windows.Forms.ComboBox();
            this.Step2_TB_Username = new System.Windows.Forms.TextBox();
            this.Step2_TB_Pwd = new System.Windows.Forms.TextBox();
            this.Step2_BUT_Test = new System.Windows.Forms.Button();
            this.Step2_CHB_Skip = new System.Windows.Forms.CheckBox();
            this.Step2_BUT_Next = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.Step2_CHB_SeeIt = new System.Windows.Forms.CheckBox();
            this.Step2_BUT_Back = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Step2_TB_SmtpServerName
            // 
            this.Step2_TB_SmtpServerName.Location = new System.Drawing.Point(251, 203);
            this.Step2_TB_SmtpServerName.Name = "Step2_TB_SmtpServerName";
            this.Step2_TB_SmtpServerName.Size = new System.Drawing.Size(121, 20);
            this.Step2_TB_SmtpServerName.TabIndex = 0;
            this.Step2_TB_SmtpServerName.TextChanged += new System.EventHandler(this.Global_TextChanged);
            // 
            // Step2_CB_PortNumer
            // 
            this.Step2_CB_PortNumer.FormattingEnabled = true;
            this.Step2_CB_PortNumer.Items.AddRange(new object[] {
            "25",
            "587",
            "465"});
            this.Step2_CB_PortNumer.Location = new System.Drawing.Point(409, 229);
            this.Step2_CB_PortNumer.Name = "Step2_CB_PortNumer";
            this.Step2_CB_PortNumer.Size = new System.Drawing.Size(75, 21);
            this.Step2_CB_PortNumer.TabIndex = 3;
            this.Step2_CB_PortNumer.TextChanged += new System.EventHandler(this.Global_TextChanged);
            // 
            // Step2_CB_SSl
            // 
            this.Step2_CB_SSl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Step2_CB_SSl.FormattingEnabled = true;
            this.Step2_CB_SSl.Items.AddRange(new object[] {
            "None",
            "Start TLS",
            "SSL/TLS"});
            this.Step2_CB_SSl.Location = new System.Drawing.Point(409, 202);
            this.Step2_CB_SSl.Name = "Step2_CB_SSl";
            this.Step2_CB_SSl.Size = new System.Drawing.Size(75, 21);
            this.Step2_CB_SSl.TabIndex = 1;
            this.Step2_CB_SSl.SelectedIndexChanged += new System.EventHandler(this.Step2_CB_SSL_SelectedIndexChanged);
            this.Step2_CB_SSl.TextChanged += new System.EventHandler(this.Global_TextChanged);
            // 
            // Step2_CB_Authentication
            // 
            this.Step2_CB_Authentication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Step2_CB_Authentication.FormattingEnabled = true;
            this.Step2_CB_Authentication.Items.AddRange(new object[] {
            "No authentication",
            "Plain password",
            "Encrypted password"});
            this.Step2_CB_Authentication.Location = new System.Drawing.Point(251, 229);
            this.Step2_CB_Authentication.Name = "Step2_CB_Authentication";
            this.Step2_CB_Authentication.Size = new System.Drawing.Size(121, 21);
            this.Step2_CB_Authentication.TabIndex = 2;
            this.Step2_CB_Authentication.SelectedIndexChanged += new System.EventHandler(this.Step2_CB_Authentication_SelectedIndexChanged);
            this.Step2_CB_Authentication.TextChanged += new System.EventHandler(this.Global_TextChanged);
            // 
            // Step2_TB_Username
            // 
            this.Step2_TB_Username.Enabled = false;
            this.Step2_TB_Username.Location = new System.Drawing.Point(251, 256);
            this.Step2_TB_Username.Name = "Step2_TB_Username";
            this.Step2_TB_Username.Size = new System.Drawing.Size(121, 20);
            this.Step2_TB_Username.TabIndex = 4;
            this.Step2_TB_Username.TextChanged += new System.EventHandler(this.Global_TextChanged);
            // 
            // Step2_TB_Pwd
            // 
            this.Step2_TB_Pwd.Enabled = false;
            this.Step2_TB_Pwd.Location = new System.Drawing.Point(251, 282);
            this.Step2_TB_Pwd.Name = "Step2_TB_Pwd";
            this.Step2_TB_Pwd.Size = new System.Drawing.Size(121, 20);
            this.Step2_TB_Pwd.TabIndex = 5;
            this.Step2_TB_Pwd.UseSystemPasswordChar = true;
            this.Step2_TB_Pwd.TextChanged += new System.EventHandler(this.Global_TextChanged);
            // 
            // Step2_BUT_Test
            // 
            this.Step2_BUT_Test.Location = new System.Drawing.Point(395, 314);
            this.Step2_BUT_Test.Name = "Step2_BUT_Test";
            this.Step2_BUT_Test.Size = new System.Drawing.Size(90, 25);
            this.Step2_BUT_Test.TabIndex = 6;
            this.Step2_BUT_Test.Text = "Test";
            this.Step2_BUT_Test.UseVisualStyleBackColor = true;
            this.Step2_BUT_Test.Click += new System.EventHandler(this.Step2_BUT_Test_Click);
            // 
            // Step2_CHB_Skip
            // 
            this.Step2_CHB_Skip.AutoSize = true;
            this.Step2_CHB_Skip.Location = new System.Drawing.Point(10, 359);
            this.Step2_CHB_Skip.Name = "Step2_CHB_Skip";
            this.Step2_CHB_Skip.Size = new System.Drawing.Size(89, 17);
            this.Step2_CHB_Skip.TabIndex = 9;
            this.Step2_CHB_Skip.Text = "Skip this step";
            this.Step2_CHB_Skip.UseVisualStyleBackColor = true;
            this.Step2_CHB_Skip.CheckedChanged += new System.EventHandler(this.Step2_CHB_Skip_CheckedChanged);
            // 
            // Step2_BUT_Next
            // 
            this.Step2_BUT_Next.Enabled = false;
            this.Step2_BUT_Next.Location = new System.Drawing.Point(395, 350);
            this.Step2_BUT_Next.Name = "Step2_BUT_Next";
            this.Step2_BUT_Next.Size = new System.Drawing.Size(90, 25);
            this.Step2_BUT_Next.TabIndex = 7;
            this.Step2_BUT_Next.Text = "Next";
            this.Step2_BUT_Next.UseVisualStyleBackColor = true;
            this.Step2_BUT_Next.Click += new System.EventHandler(this.Step2_BUT_Next_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(160, 206);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(82, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "SMTP Server";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(160, 232);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(89, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Authentication";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(160, 259);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(63, 13);
            this.label4.TabIndex = 12;
            this.label4.Text = "Username";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(160, 285);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(61, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Password";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(154, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(146, 25);
            this.label1.TabIndex = 9;
            this.label1.Text = "Setup E-mail";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(377, 232);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 13);
            this.label7.TabIndex = 15;
            this.label7.Text = "Port";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(376, 205);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(30, 13);
            this.label8.TabIndex = 16;
            this.label8.Text = "SSL";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.Gainsboro;
            this.label9.Location = new System.Drawing.Point(158, 133);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(339, 65);
            this.label9.TabIndex = 17;
            this.label9.Text = "Ozeki Phone system XE sends notifications in e-mail \r\nabout missed calls, confer" +
    "ence requests, faxes\r\nand password reminders.\r\n\r\nPlease specify the SMTP Server " +
    "to use for sending e-mails";
            // 
            // Step2_CHB_SeeIt
            // 
            this.Step2_CHB_SeeIt.AutoSize = true;
            this.Step2_CHB_SeeIt.Location = new System.Drawing.Point(379, 284);
            this.Step2_CHB_SeeIt.Name = "Step2_CHB_SeeIt";
            this.Step2_CHB_SeeIt.Size = new System.Drawing.Size(101, 17);
            this.Step2_CHB_SeeIt.TabIndex = 6;
            this.Step2_CHB_SeeIt.Text = "Show password";
            this.Step2_CHB_SeeIt.UseVisualStyleBackColor = true;
            this.Step2_CHB_SeeIt.CheckedChanged += new System.EventHandler(this.Step2_CHB_SeeIt_CheckedChanged);
            // 
            // Step2_BUT_Back
            // 
            this.Step2_BUT_Back.Location = new System.Drawing.Point(302, 350);
            this.Step2_BUT_Back.Name = "Step2_BUT_Back";
            this.Step2_BUT_Back.Size = new System.Drawing.Size(90, 25);
            this.Step2_BUT_Back.TabIndex = 8;
            this.Step2_BUT_Back.Text = "Back";
            this.Step2_BUT_Back.UseVisualStyleBackColor = true;
            this.Step2_BUT_Back.Click += new System.EventHandler(this.Step2_BUT_Back_Click);
            // 
            // Step2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::ObraRel.Properties.Resources.Step2_V1_1;
            this.Controls.Add(this.Step2_BUT_Back);
            this.Controls.Add(this.Step2_CHB_SeeIt);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.Step2_BUT_Next);
            this.Controls.Add(this.Step2_CHB_Skip);
            this.Controls.Add(this.Step2_BUT_Test);
            this.Controls.Add(this.Step2_TB_Pwd);
            this.Controls.Add(this.Step2_TB_Username);
            this.Controls.Add(this.Step2_CB_Authentication);
            this.Controls.Add(this.Step2_CB_SSl);
            this.Controls.Add(this.Step2_CB_PortNumer);
            this.Controls.Add(this.Step2_TB_SmtpServerName);
            this.Name = "Step2";
            this.Size = new System.Drawing.Size(498, 382);
            this.Load += new System.EventHandler(this.Step2_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox Step2_TB_SmtpServerName;
        private System.Windows.Forms.ComboBox Step2_CB_PortNumer;
        private System.Windows.Forms.ComboBox Step2_CB_SSl;
        private System.Windows.Forms.ComboBox Step2_CB_Authentication;
        private System.Windows.Forms.TextBox Step2_TB_Username;
        private System.Windows.Forms.TextBox Step2_TB_Pwd;
        private System.Windows.Forms.Button Step2_BUT_Test;
        private System.Windows.Forms.CheckBox Step2_CHB_Skip;
        private System.Windows.Forms.Button Step2_BUT_Next;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox Step2_CHB_SeeIt;
        private System.Windows.Forms.Button Step2_BUT_Back;
    }
}
