namespace ObraRel
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.step31 = new ObraRel.Step3();
            this.step21 = new ObraRel.Step2();
            this.step1_A1 = new ObraRel.Step1_A();
            this.SuspendLayout();
            // 
            // step31
            // 
            this.step31.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("step31.BackgroundImage")));
            this.step31.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.step31.Location = new System.Drawing.Point(-1, 0);
            this.step31.Name = "step31";
            this.step31.Size = new System.Drawing.Size(498, 380);
            this.step31.TabIndex = 0;
            // 
            // step21
            // 
            this.step21.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("step21.BackgroundImage")));
            this.step21.Location = new System.Drawing.Point(-1, -2);
            this.step21.Name = "step21";
            this.step21.Size = new System.Drawing.Size(498, 382);
            this.step21.TabIndex = 1;
            // 
            // step1_A1
            // 
            this.step1_A1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("step1_A1.BackgroundImage")));
            this.step1_A1.Location = new System.Drawing.Point(-1, 0);
            this.step1_A1.Name = "step1_A1";
            this.step1_A1.Size = new System.Drawing.Size(495, 382);
            this.step1_A1.TabIndex = 2;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(493, 379);
            this.Controls.Add(this.step1_A1);
            this.Controls.Add(this.step21);
            this.Controls.Add(this.step31);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Step1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.ResumeLayout(false);

        }

        private Step3 step31;
        private Step2 step21;
        private Step1_A step1_A1;
    }

}
