namespace REX.ImportExport.Sdnf.Resources.Dialogs
{
    partial class SdnfSubControl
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
            this.selectPacketsSubControl = new SelectPacketsSubControl();
            this.projectDataSubControl = new ProjectDataSubControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // selectPacketsSubControl
            // 
            this.selectPacketsSubControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectPacketsSubControl.Location = new System.Drawing.Point(0, 0);
            this.selectPacketsSubControl.Name = "selectPacketsSubControl";
            this.selectPacketsSubControl.Size = new System.Drawing.Size(241, 227);
            this.selectPacketsSubControl.TabIndex = 1;
            this.selectPacketsSubControl.ThisExtension = null;
            // 
            // projectDataSubControl
            // 
            this.projectDataSubControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.projectDataSubControl.Location = new System.Drawing.Point(0, 0);
            this.projectDataSubControl.Name = "projectDataSubControl";
            this.projectDataSubControl.Size = new System.Drawing.Size(362, 227);
            this.projectDataSubControl.TabIndex = 0;
            this.projectDataSubControl.ThisExtension = null;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.projectDataSubControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.selectPacketsSubControl);
            this.splitContainer1.Size = new System.Drawing.Size(607, 227);
            this.splitContainer1.SplitterDistance = 362;
            this.splitContainer1.TabIndex = 2;
            this.splitContainer1.TabStop = false;
            // 
            // SdnfSubControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.MinimumSize = new System.Drawing.Size(466, 233);
            this.Name = "SdnfSubControl";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(613, 233);
            this.Load += new System.EventHandler(this.SdnfSubControl_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ProjectDataSubControl projectDataSubControl;
        private SelectPacketsSubControl selectPacketsSubControl;
        private System.Windows.Forms.SplitContainer splitContainer1;
    }
}
