namespace SELDALIX.Calib
{
    partial class SetDAC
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetDAC));
            this.radioButtonVoltage = new System.Windows.Forms.RadioButton();
            this.radioButtonCurrent = new System.Windows.Forms.RadioButton();
            this.listViewPoints = new System.Windows.Forms.ListView();
            this.columnHeaderPoint = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderValue = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDac = new System.Windows.Forms.ColumnHeader();
            this.labelDac = new System.Windows.Forms.Label();
            this.numericUpDownDac = new System.Windows.Forms.NumericUpDown();
            this.buttonSet = new System.Windows.Forms.Button();
            this.labelMeasured = new System.Windows.Forms.Label();
            this.textBoxMeasured = new System.Windows.Forms.TextBox();
            this.buttonSave = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDac)).BeginInit();
            this.SuspendLayout();
            // 
            // radioButtonVoltage
            // 
            resources.ApplyResources(this.radioButtonVoltage, "radioButtonVoltage");
            this.radioButtonVoltage.Checked = true;
            this.radioButtonVoltage.Name = "radioButtonVoltage";
            this.radioButtonVoltage.TabStop = true;
            this.radioButtonVoltage.UseVisualStyleBackColor = true;
            this.radioButtonVoltage.CheckedChanged += new System.EventHandler(this.radioButtonType_CheckedChanged);
            // 
            // radioButtonCurrent
            // 
            resources.ApplyResources(this.radioButtonCurrent, "radioButtonCurrent");
            this.radioButtonCurrent.Name = "radioButtonCurrent";
            this.radioButtonCurrent.UseVisualStyleBackColor = true;
            this.radioButtonCurrent.CheckedChanged += new System.EventHandler(this.radioButtonType_CheckedChanged);
            // 
            // listViewPoints
            // 
            this.listViewPoints.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderPoint,
            this.columnHeaderValue,
            this.columnHeaderDac});
            this.listViewPoints.FullRowSelect = true;
            this.listViewPoints.GridLines = true;
            this.listViewPoints.HideSelection = false;
            resources.ApplyResources(this.listViewPoints, "listViewPoints");
            this.listViewPoints.MultiSelect = false;
            this.listViewPoints.Name = "listViewPoints";
            this.listViewPoints.UseCompatibleStateImageBehavior = false;
            this.listViewPoints.View = System.Windows.Forms.View.Details;
            this.listViewPoints.SelectedIndexChanged += new System.EventHandler(this.listViewPoints_SelectedIndexChanged);
            // 
            // columnHeaderPoint
            // 
            resources.ApplyResources(this.columnHeaderPoint, "columnHeaderPoint");
            // 
            // columnHeaderValue
            // 
            resources.ApplyResources(this.columnHeaderValue, "columnHeaderValue");
            // 
            // columnHeaderDac
            // 
            resources.ApplyResources(this.columnHeaderDac, "columnHeaderDac");
            // 
            // labelDac
            // 
            resources.ApplyResources(this.labelDac, "labelDac");
            this.labelDac.Name = "labelDac";
            // 
            // numericUpDownDac
            // 
            resources.ApplyResources(this.numericUpDownDac, "numericUpDownDac");
            this.numericUpDownDac.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownDac.Name = "numericUpDownDac";
            // 
            // buttonSet
            // 
            resources.ApplyResources(this.buttonSet, "buttonSet");
            this.buttonSet.Name = "buttonSet";
            this.buttonSet.UseVisualStyleBackColor = true;
            this.buttonSet.Click += new System.EventHandler(this.buttonSet_Click);
            // 
            // labelMeasured
            // 
            resources.ApplyResources(this.labelMeasured, "labelMeasured");
            this.labelMeasured.Name = "labelMeasured";
            // 
            // textBoxMeasured
            // 
            resources.ApplyResources(this.textBoxMeasured, "textBoxMeasured");
            this.textBoxMeasured.Name = "textBoxMeasured";
            this.textBoxMeasured.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxMeasured_KeyDown);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // labelStatus
            // 
            resources.ApplyResources(this.labelStatus, "labelStatus");
            this.labelStatus.Name = "labelStatus";
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // SetDAC
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.textBoxMeasured);
            this.Controls.Add(this.labelMeasured);
            this.Controls.Add(this.buttonSet);
            this.Controls.Add(this.numericUpDownDac);
            this.Controls.Add(this.labelDac);
            this.Controls.Add(this.listViewPoints);
            this.Controls.Add(this.radioButtonCurrent);
            this.Controls.Add(this.radioButtonVoltage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetDAC";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDac)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton radioButtonVoltage;
        private System.Windows.Forms.RadioButton radioButtonCurrent;
        private System.Windows.Forms.ListView listViewPoints;
        private System.Windows.Forms.ColumnHeader columnHeaderPoint;
        private System.Windows.Forms.ColumnHeader columnHeaderValue;
        private System.Windows.Forms.ColumnHeader columnHeaderDac;
        private System.Windows.Forms.Label labelDac;
        private System.Windows.Forms.NumericUpDown numericUpDownDac;
        private System.Windows.Forms.Button buttonSet;
        private System.Windows.Forms.Label labelMeasured;
        private System.Windows.Forms.TextBox textBoxMeasured;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonClose;
    }
}
