namespace cylalia
{
    partial class TormetroAppAlreadyRunningDialogue
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button OkButton1;
        private System.Windows.Forms.Label label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TormetroAppAlreadyRunningDialogue));
            this.OkButton1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // OkButton1
            // 
            resources.ApplyResources(this.OkButton1, "OkButton1");
            this.OkButton1.Name = "OkButton1";
            this.OkButton1.UseVisualStyleBackColor = true;
            this.OkButton1.Click += new System.EventHandler(this.OkButton1_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // TormetroAppAlreadyRunningDialogue
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.OkButton1);
            this.Name = "TormetroAppAlreadyRunningDialogue";
            this.ResumeLayout(false);
        }
    }
}
