namespace SELDALIX
{
    partial class QueryBox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QueryBox));
            this.buttonYES = new System.Windows.Forms.Button();
            this.buttonNO = new System.Windows.Forms.Button();
            this.textBoxMsg = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // buttonYES
            // 
            resources.ApplyResources(this.buttonYES, "buttonYES");
            this.buttonYES.Name = "buttonYES";
            this.buttonYES.UseVisualStyleBackColor = true;
            this.buttonYES.Click += new System.EventHandler(this.buttonYES_Click);
            // 
            // buttonNO
            // 
            resources.ApplyResources(this.buttonNO, "buttonNO");
            this.buttonNO.Name = "buttonNO";
            this.buttonNO.UseVisualStyleBackColor = true;
            this.buttonNO.Click += new System.EventHandler(this.buttonNO_Click);
            // 
            // textBoxMsg
            // 
            resources.ApplyResources(this.textBoxMsg, "textBoxMsg");
            this.textBoxMsg.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxMsg.Name = "textBoxMsg";
            this.textBoxMsg.ReadOnly = true;
            // 
            // QueryBox
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxMsg);
            this.Controls.Add(this.buttonNO);
            this.Controls.Add(this.buttonYES);
            this.Name = "QueryBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonYES;
        private System.Windows.Forms.Button buttonNO;
        private System.Windows.Forms.TextBox textBoxMsg;
    }
}
