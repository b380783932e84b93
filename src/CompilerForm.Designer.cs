namespace WZStats
{
    partial class CompilerForm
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
            this.SuspendLayout();
            // 
            // CompilerForm
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Name = "CompilerForm";
            this.Text = "Stats programming";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
