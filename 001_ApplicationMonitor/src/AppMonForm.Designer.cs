namespace ApplicationMonitor
{
    partial class AppMonForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.rtbConfiguration = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 33);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(572, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Application Monitor watches an application and if it fails or becomes unresponsive, it will restart it.  Session configuration:";
            // 
            // rtbConfiguration
            // 
            this.rtbConfiguration.Location = new System.Drawing.Point(15, 63);
            this.rtbConfiguration.Name = "rtbConfiguration";
            this.rtbConfiguration.Size = new System.Drawing.Size(569, 175);
            this.rtbConfiguration.TabIndex = 3;
            this.rtbConfiguration.Text = "";
            // 
            // AppMonForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 265);
            this.Controls.Add(this.rtbConfiguration);
            this.Controls.Add(this.label2);
            this.Name = "AppMonForm";
            this.Text = "Application Monitor";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AppMonForm_FormClosing);
            this.Load += new System.EventHandler(this.AppMonForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox rtbConfiguration;
    }
}
