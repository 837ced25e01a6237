namespace SELDALIX
{
    partial class FormInterface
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInterface));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.trackBarTimeout = new System.Windows.Forms.TrackBar();
            this.trackBarRetry = new System.Windows.Forms.TrackBar();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.labelRetry = new System.Windows.Forms.Label();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.comboBoxBaud = new System.Windows.Forms.ComboBox();
            this.comboBoxData = new System.Windows.Forms.ComboBox();
            this.textBoxStationID = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.buttonScanModbus = new System.Windows.Forms.Button();
            this.dataGridViewDevice = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRetry)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevice)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // trackBarTimeout
            // 
            resources.ApplyResources(this.trackBarTimeout, "trackBarTimeout");
            this.trackBarTimeout.Name = "trackBarTimeout";
            this.trackBarTimeout.Scroll += new System.EventHandler(this.trackBarTimeout_Scroll);
            // 
            // trackBarRetry
            // 
            resources.ApplyResources(this.trackBarRetry, "trackBarRetry");
            this.trackBarRetry.Name = "trackBarRetry";
            this.trackBarRetry.Scroll += new System.EventHandler(this.trackBarRetry_Scroll);
            // 
            // labelTimeout
            // 
            resources.ApplyResources(this.labelTimeout, "labelTimeout");
            this.labelTimeout.Name = "labelTimeout";
            // 
            // labelRetry
            // 
            resources.ApplyResources(this.labelRetry, "labelRetry");
            this.labelRetry.Name = "labelRetry";
            // 
            // buttonApply
            // 
            resources.ApplyResources(this.buttonApply, "buttonApply");
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.UseVisualStyleBackColor = true;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxPort, "comboBoxPort");
            this.comboBoxPort.FormattingEnabled = true;
            this.comboBoxPort.Name = "comboBoxPort";
            // 
            // comboBoxBaud
            // 
            this.comboBoxBaud.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxBaud, "comboBoxBaud");
            this.comboBoxBaud.FormattingEnabled = true;
            this.comboBoxBaud.Name = "comboBoxBaud";
            // 
            // comboBoxData
            // 
            this.comboBoxData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.comboBoxData, "comboBoxData");
            this.comboBoxData.FormattingEnabled = true;
            this.comboBoxData.Name = "comboBoxData";
            // 
            // textBoxStationID
            // 
            resources.ApplyResources(this.textBoxStationID, "textBoxStationID");
            this.textBoxStationID.Name = "textBoxStationID";
            this.textBoxStationID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxStationID_KeyDown);
            this.textBoxStationID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxStationID_KeyPress);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // buttonScanModbus
            // 
            resources.ApplyResources(this.buttonScanModbus, "buttonScanModbus");
            this.buttonScanModbus.Name = "buttonScanModbus";
            this.buttonScanModbus.UseVisualStyleBackColor = true;
            this.buttonScanModbus.Click += new System.EventHandler(this.buttonScanModbus_Click);
            // 
            // dataGridViewDevice
            // 
            this.dataGridViewDevice.AllowUserToAddRows = false;
            this.dataGridViewDevice.AllowUserToDeleteRows = false;
            this.dataGridViewDevice.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this.dataGridViewDevice, "dataGridViewDevice");
            this.dataGridViewDevice.Name = "dataGridViewDevice";
            this.dataGridViewDevice.ReadOnly = true;
            this.dataGridViewDevice.RowTemplate.Height = 24;
            this.dataGridViewDevice.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewDevice_CellClick);
            this.dataGridViewDevice.RowHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewDevice_RowHeaderMouseClick);
            // 
            // FormInterface
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewDevice);
            this.Controls.Add(this.buttonScanModbus);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxStationID);
            this.Controls.Add(this.comboBoxData);
            this.Controls.Add(this.comboBoxBaud);
            this.Controls.Add(this.comboBoxPort);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.labelRetry);
            this.Controls.Add(this.labelTimeout);
            this.Controls.Add(this.trackBarRetry);
            this.Controls.Add(this.trackBarTimeout);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInterface";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormInterface_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarTimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRetry)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewDevice)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TrackBar trackBarTimeout;
        private System.Windows.Forms.TrackBar trackBarRetry;
        private System.Windows.Forms.Label labelTimeout;
        private System.Windows.Forms.Label labelRetry;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxPort;
        private System.Windows.Forms.ComboBox comboBoxBaud;
        private System.Windows.Forms.ComboBox comboBoxData;
        private System.Windows.Forms.TextBox textBoxStationID;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonScanModbus;
        private System.Windows.Forms.DataGridView dataGridViewDevice;
    }
}
