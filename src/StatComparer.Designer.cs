namespace WZStats
{
    partial class StatComparer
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
            this.panelTop = new System.Windows.Forms.Panel();
            this.btFirst = new System.Windows.Forms.Button();
            this.labelFirst = new System.Windows.Forms.Label();
            this.btSecond = new System.Windows.Forms.Button();
            this.labelSecond = new System.Windows.Forms.Label();
            this.gridChanges = new System.Windows.Forms.DataGridView();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridChanges)).BeginInit();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.btFirst);
            this.panelTop.Controls.Add(this.labelFirst);
            this.panelTop.Controls.Add(this.btSecond);
            this.panelTop.Controls.Add(this.labelSecond);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(700, 64);
            // 
            // btFirst
            // 
            this.btFirst.Location = new System.Drawing.Point(8, 6);
            this.btFirst.Name = "btFirst";
            this.btFirst.Size = new System.Drawing.Size(120, 23);
            this.btFirst.Text = "First file...";
            this.btFirst.Click += new System.EventHandler(this.btFirst_Click);
            // 
            // labelFirst
            // 
            this.labelFirst.AutoSize = true;
            this.labelFirst.Location = new System.Drawing.Point(136, 11);
            this.labelFirst.Name = "labelFirst";
            // 
            // btSecond
            // 
            this.btSecond.Location = new System.Drawing.Point(8, 35);
            this.btSecond.Name = "btSecond";
            this.btSecond.Size = new System.Drawing.Size(120, 23);
            this.btSecond.Text = "Compare with...";
            this.btSecond.Click += new System.EventHandler(this.btSecond_Click);
            // 
            // labelSecond
            // 
            this.labelSecond.AutoSize = true;
            this.labelSecond.Location = new System.Drawing.Point(136, 40);
            this.labelSecond.Name = "labelSecond";
            this.labelSecond.Text = "Second: pick a .wz or .crab file";
            // 
            // gridChanges
            // 
            this.gridChanges.AllowUserToAddRows = false;
            this.gridChanges.AllowUserToDeleteRows = false;
            this.gridChanges.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gridChanges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridChanges.Name = "gridChanges";
            this.gridChanges.ReadOnly = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "WZ files (*.wz;*.crab)|*.wz;*.crab|All files (*.*)|*.*";
            this.openFileDialog1.RestoreDirectory = true;
            // 
            // StatComparer
            // 
            this.ClientSize = new System.Drawing.Size(700, 450);
            this.Controls.Add(this.gridChanges);
            this.Controls.Add(this.panelTop);
            this.Name = "StatComparer";
            this.Text = "Compare two WZ-files (changes logger)";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridChanges)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.Button btFirst;
        private System.Windows.Forms.Label labelFirst;
        private System.Windows.Forms.Button btSecond;
        private System.Windows.Forms.Label labelSecond;
        private System.Windows.Forms.DataGridView gridChanges;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
