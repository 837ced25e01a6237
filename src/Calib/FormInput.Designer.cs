namespace SELDALIX.Calib
{
    partial class FormInput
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInput));
            this.labelQuantity1 = new System.Windows.Forms.Label();
            this.textBoxValue1 = new System.Windows.Forms.TextBox();
            this.labelUnit1 = new System.Windows.Forms.Label();
            this.labelQuantity2 = new System.Windows.Forms.Label();
            this.textBoxValue2 = new System.Windows.Forms.TextBox();
            this.labelUnit2 = new System.Windows.Forms.Label();
            this.labelError = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelQuantity1
            // 
            resources.ApplyResources(this.labelQuantity1, "labelQuantity1");
            this.labelQuantity1.Name = "labelQuantity1";
            // 
            // textBoxValue1
            // 
            resources.ApplyResources(this.textBoxValue1, "textBoxValue1");
            this.textBoxValue1.Name = "textBoxValue1";
            // 
            // labelUnit1
            // 
            resources.ApplyResources(this.labelUnit1, "labelUnit1");
            this.labelUnit1.Name = "labelUnit1";
            // 
            // labelQuantity2
            // 
            resources.ApplyResources(this.labelQuantity2, "labelQuantity2");
            this.labelQuantity2.Name = "labelQuantity2";
            // 
            // textBoxValue2
            // 
            resources.ApplyResources(this.textBoxValue2, "textBoxValue2");
            this.textBoxValue2.Name = "textBoxValue2";
            // 
            // labelUnit2
            // 
            resources.ApplyResources(this.labelUnit2, "labelUnit2");
            this.labelUnit2.Name = "labelUnit2";
            // 
            // labelError
            // 
            resources.ApplyResources(this.labelError, "labelError");
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Name = "labelError";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // FormInput
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.labelUnit2);
            this.Controls.Add(this.textBoxValue2);
            this.Controls.Add(this.labelQuantity2);
            this.Controls.Add(this.labelUnit1);
            this.Controls.Add(this.textBoxValue1);
            this.Controls.Add(this.labelQuantity1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormInput";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelQuantity1;
        private System.Windows.Forms.TextBox textBoxValue1;
        private System.Windows.Forms.Label labelUnit1;
        private System.Windows.Forms.Label labelQuantity2;
        private System.Windows.Forms.TextBox textBoxValue2;
        private System.Windows.Forms.Label labelUnit2;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
