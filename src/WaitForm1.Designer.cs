namespace WZStats
{
    partial class WaitForm1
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
            this.labelWait = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelWait
            // 
            this.labelWait.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelWait.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.labelWait.Name = "labelWait";
            this.labelWait.Text = "Please wait...";
            this.labelWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // WaitForm1
            // 
            this.ClientSize = new System.Drawing.Size(240, 60);
            this.Controls.Add(this.labelWait);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.ControlBox = false;
            this.Name = "WaitForm1";
            this.ShowInTaskbar = false;
            this.Text = "Loading";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelWait;
    }
}
