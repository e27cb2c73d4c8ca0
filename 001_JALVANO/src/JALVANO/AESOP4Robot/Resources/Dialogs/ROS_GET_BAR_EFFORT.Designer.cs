namespace JALVANO.AESOP4Robot.Resources.Dialogs
{
    partial class ROS_GET_BAR_EFFORT
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox maskedTextBoxBarsNumbers;
        private System.Windows.Forms.CheckBox checkBoxBarsGraphicalSelection;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.CheckBox checkBoxCasesGraphicalSelection;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox maskedTextBoxCasesNumbers;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox comboBoxInfoType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox maskedTextBoxDistanceX;
        private System.Windows.Forms.CheckBox checkBoxRangeConstraint;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxValueType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxForce;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox checkBoxSubcaseGraphicalSelection;
        private System.Windows.Forms.Label labelSubCase;
        private System.Windows.Forms.TextBox maskedTextBoxSubCases;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox maskedTextBoxPoints;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ToolTip toolTip1;

        /// <summary> 
        /// Indique si l'utilisateur a modifé ou pas le champ barres 
        /// </summary>
        private bool maskedTextBoxBarsNumbersModif;

        /// <summary> 
        /// Indique si l'utilisateur a modifé ou pas le champ cas
        /// </summary>
        private bool maskedTextBoxCasesNumbersModif;

        /// <summary> 
        /// Indique si l'utilisateur a modifé ou pas le champ sous cas 
        /// </summary>
        private bool maskedTextBoxSubCasesModif;

        /// <summary> 
        /// Indique si l'utilisateur a modifé ou pas le champ nb points 
        /// </summary>
        private bool maskedTextBoxPointsModif;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ROS_GET_BAR_EFFORT));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.maskedTextBoxPoints = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.checkBoxSubcaseGraphicalSelection = new System.Windows.Forms.CheckBox();
            this.labelSubCase = new System.Windows.Forms.Label();
            this.maskedTextBoxSubCases = new System.Windows.Forms.TextBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.checkBoxCasesGraphicalSelection = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.maskedTextBoxCasesNumbers = new System.Windows.Forms.TextBox();
            this.checkBoxBarsGraphicalSelection = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.maskedTextBoxBarsNumbers = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.comboBoxInfoType = new System.Windows.Forms.ComboBox();
            this.maskedTextBoxDistanceX = new System.Windows.Forms.TextBox();
            this.comboBoxValueType = new System.Windows.Forms.ComboBox();
            this.comboBoxForce = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxRangeConstraint = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.maskedTextBoxPoints);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.checkBoxSubcaseGraphicalSelection);
            this.groupBox1.Controls.Add(this.labelSubCase);
            this.groupBox1.Controls.Add(this.maskedTextBoxSubCases);
            this.groupBox1.Controls.Add(this.button5);
            this.groupBox1.Controls.Add(this.button4);
            this.groupBox1.Controls.Add(this.checkBoxCasesGraphicalSelection);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.maskedTextBoxCasesNumbers);
            this.groupBox1.Controls.Add(this.checkBoxBarsGraphicalSelection);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.maskedTextBoxBarsNumbers);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // button2
            // 
            this.button2.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // maskedTextBoxPoints
            // 
            resources.ApplyResources(this.maskedTextBoxPoints, "maskedTextBoxPoints");
            this.maskedTextBoxPoints.Name = "maskedTextBoxPoints";
            this.maskedTextBoxPoints.Click += new System.EventHandler(this.maskedTextBoxPoints_Click);
            this.maskedTextBoxPoints.Leave += new System.EventHandler(this.maskedTextBoxPoints_Leave);
            this.maskedTextBoxPoints.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxPoints_KeyPress);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // button1
            // 
            this.button1.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxSubcaseGraphicalSelection
            // 
            resources.ApplyResources(this.checkBoxSubcaseGraphicalSelection, "checkBoxSubcaseGraphicalSelection");
            this.checkBoxSubcaseGraphicalSelection.Name = "checkBoxSubcaseGraphicalSelection";
            this.checkBoxSubcaseGraphicalSelection.UseVisualStyleBackColor = true;
            this.checkBoxSubcaseGraphicalSelection.CheckedChanged += new System.EventHandler(this.checkBoxSubcaseGraphicalSelection_CheckedChanged);
            // 
            // labelSubCase
            // 
            resources.ApplyResources(this.labelSubCase, "labelSubCase");
            this.labelSubCase.Name = "labelSubCase";
            // 
            // maskedTextBoxSubCases
            // 
            resources.ApplyResources(this.maskedTextBoxSubCases, "maskedTextBoxSubCases");
            this.maskedTextBoxSubCases.Name = "maskedTextBoxSubCases";
            this.maskedTextBoxSubCases.Click += new System.EventHandler(this.maskedTextBoxSubCases_Click);
            this.maskedTextBoxSubCases.Leave += new System.EventHandler(this.maskedTextBoxSubCases_Leave);
            this.maskedTextBoxSubCases.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxSubCases_KeyPress);
            // 
            // button5
            // 
            this.button5.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
            resources.ApplyResources(this.button5, "button5");
            this.button5.Name = "button5";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // checkBoxCasesGraphicalSelection
            // 
            resources.ApplyResources(this.checkBoxCasesGraphicalSelection, "checkBoxCasesGraphicalSelection");
            this.checkBoxCasesGraphicalSelection.Name = "checkBoxCasesGraphicalSelection";
            this.checkBoxCasesGraphicalSelection.UseVisualStyleBackColor = true;
            this.checkBoxCasesGraphicalSelection.CheckedChanged += new System.EventHandler(this.checkBoxCasesGraphicalSelection_CheckedChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // maskedTextBoxCasesNumbers
            // 
            resources.ApplyResources(this.maskedTextBoxCasesNumbers, "maskedTextBoxCasesNumbers");
            this.maskedTextBoxCasesNumbers.Name = "maskedTextBoxCasesNumbers";
            this.maskedTextBoxCasesNumbers.Click += new System.EventHandler(this.maskedTextBoxCasesNumbers_Click);
            this.maskedTextBoxCasesNumbers.Leave += new System.EventHandler(this.maskedTextBoxCasesNumbers_Leave);
            this.maskedTextBoxCasesNumbers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxCasesNumbers_KeyPress);
            // 
            // checkBoxBarsGraphicalSelection
            // 
            resources.ApplyResources(this.checkBoxBarsGraphicalSelection, "checkBoxBarsGraphicalSelection");
            this.checkBoxBarsGraphicalSelection.Name = "checkBoxBarsGraphicalSelection";
            this.checkBoxBarsGraphicalSelection.UseVisualStyleBackColor = true;
            this.checkBoxBarsGraphicalSelection.CheckedChanged += new System.EventHandler(this.checkBoxBarsGraphicalSelection_CheckedChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // maskedTextBoxBarsNumbers
            // 
            resources.ApplyResources(this.maskedTextBoxBarsNumbers, "maskedTextBoxBarsNumbers");
            this.maskedTextBoxBarsNumbers.Name = "maskedTextBoxBarsNumbers";
            this.maskedTextBoxBarsNumbers.Click += new System.EventHandler(this.maskedTextBoxBarsNumbers_Click);
            this.maskedTextBoxBarsNumbers.Leave += new System.EventHandler(this.maskedTextBoxBarsNumbers_Leave);
            this.maskedTextBoxBarsNumbers.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxBarsNumbers_KeyPress);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxInfoType
            // 
            this.comboBoxInfoType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInfoType.FormattingEnabled = true;
            this.comboBoxInfoType.Items.AddRange(new object[] {
            resources.GetString("comboBoxInfoType.Items"),
            resources.GetString("comboBoxInfoType.Items1"),
            resources.GetString("comboBoxInfoType.Items2"),
            resources.GetString("comboBoxInfoType.Items3"),
            resources.GetString("comboBoxInfoType.Items4")});
            resources.ApplyResources(this.comboBoxInfoType, "comboBoxInfoType");
            this.comboBoxInfoType.Name = "comboBoxInfoType";
            this.comboBoxInfoType.Sorted = true;
            this.comboBoxInfoType.SelectedValueChanged += new System.EventHandler(this.comboBoxInfoType_SelectedValueChanged);
            // 
            // maskedTextBoxDistanceX
            // 
            resources.ApplyResources(this.maskedTextBoxDistanceX, "maskedTextBoxDistanceX");
            this.maskedTextBoxDistanceX.Name = "maskedTextBoxDistanceX";
            this.maskedTextBoxDistanceX.Click += new System.EventHandler(this.maskedTextBoxDistanceX_Click);
            this.maskedTextBoxDistanceX.Leave += new System.EventHandler(this.maskedTextBoxDistanceX_Leave);
            // 
            // comboBoxValueType
            // 
            resources.ApplyResources(this.comboBoxValueType, "comboBoxValueType");
            this.comboBoxValueType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxValueType.FormattingEnabled = true;
            this.comboBoxValueType.Items.AddRange(new object[] {
            resources.GetString("comboBoxValueType.Items"),
            resources.GetString("comboBoxValueType.Items1"),
            resources.GetString("comboBoxValueType.Items2")});
            this.comboBoxValueType.Name = "comboBoxValueType";
            this.comboBoxValueType.Sorted = true;
            this.comboBoxValueType.SelectedIndexChanged += new System.EventHandler(this.comboBoxValueType_SelectedIndexChanged);
            // 
            // comboBoxForce
            // 
            resources.ApplyResources(this.comboBoxForce, "comboBoxForce");
            this.comboBoxForce.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxForce.FormattingEnabled = true;
            this.comboBoxForce.Items.AddRange(new object[] {
            resources.GetString("comboBoxForce.Items"),
            resources.GetString("comboBoxForce.Items1"),
            resources.GetString("comboBoxForce.Items2"),
            resources.GetString("comboBoxForce.Items3"),
            resources.GetString("comboBoxForce.Items4"),
            resources.GetString("comboBoxForce.Items5")});
            this.comboBoxForce.Name = "comboBoxForce";
            this.comboBoxForce.Sorted = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // checkBoxRangeConstraint
            // 
            resources.ApplyResources(this.checkBoxRangeConstraint, "checkBoxRangeConstraint");
            this.checkBoxRangeConstraint.Name = "checkBoxRangeConstraint";
            this.checkBoxRangeConstraint.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Image = global::JALVANO.AESOP4Robot.Properties.Resources.Range;
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.comboBoxValueType);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.comboBoxForce);
            this.groupBox2.Controls.Add(this.button3);
            this.groupBox2.Controls.Add(this.checkBoxRangeConstraint);
            this.groupBox2.Controls.Add(this.maskedTextBoxDistanceX);
            this.groupBox2.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // ROS_GET_BAR_EFFORT
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.comboBoxInfoType);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ROS_GET_BAR_EFFORT";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.Load += new System.EventHandler(this.ROS_GET_BAR_EFFORT_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;


    }
}
