namespace WZStats
{
    partial class compilemap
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
            this.labelMapName = new System.Windows.Forms.Label();
            this.tMapName = new System.Windows.Forms.TextBox();
            this.labelNewName = new System.Windows.Forms.Label();
            this.tMapNameWithVersion = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelMapName
            // 
            this.labelMapName.AutoSize = true;
            this.labelMapName.Location = new System.Drawing.Point(12, 15);
            this.labelMapName.Name = "labelMapName";
            this.labelMapName.Text = "Original map name:";
            // 
            // tMapName
            // 
            this.tMapName.Location = new System.Drawing.Point(130, 12);
            this.tMapName.Name = "tMapName";
            this.tMapName.ReadOnly = true;
            this.tMapName.Size = new System.Drawing.Size(200, 20);
            // 
            // labelNewName
            // 
            this.labelNewName.AutoSize = true;
            this.labelNewName.Location = new System.Drawing.Point(12, 45);
            this.labelNewName.Name = "labelNewName";
            this.labelNewName.Text = "New map name:";
            // 
            // tMapNameWithVersion
            // 
            this.tMapNameWithVersion.Location = new System.Drawing.Point(130, 42);
            this.tMapNameWithVersion.Name = "tMapNameWithVersion";
            this.tMapNameWithVersion.Size = new System.Drawing.Size(200, 20);
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Location = new System.Drawing.Point(174, 75);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.Text = "Compile";
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(255, 75);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.Text = "Cancel";
            // 
            // compilemap
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(344, 110);
            this.Controls.Add(this.labelMapName);
            this.Controls.Add(this.tMapName);
            this.Controls.Add(this.labelNewName);
            this.Controls.Add(this.tMapNameWithVersion);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "compilemap";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Compile map";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelMapName;
        public System.Windows.Forms.TextBox tMapName;
        private System.Windows.Forms.Label labelNewName;
        public System.Windows.Forms.TextBox tMapNameWithVersion;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
    }
}
