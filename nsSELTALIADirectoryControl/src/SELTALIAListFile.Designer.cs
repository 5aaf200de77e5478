namespace nsSELTALIADirectoryControl
{
    partial class SELTALIAListFile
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
            this.listFile = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listFile
            // 
            this.listFile.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.listFile.FormattingEnabled = true;
            this.listFile.HorizontalScrollbar = true;
            this.listFile.ItemHeight = 12;
            this.listFile.Location = new System.Drawing.Point(0, 0);
            this.listFile.Margin = new System.Windows.Forms.Padding(2);
            this.listFile.Name = "listFile";
            this.listFile.Size = new System.Drawing.Size(280, 280);
            this.listFile.TabIndex = 0;
            this.listFile.SelectedIndexChanged += new System.EventHandler(this.listFile_SelectedIndexChanged);
            // 
            // SELTALIAListFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listFile);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "SELTALIAListFile";
            this.Size = new System.Drawing.Size(280, 280);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.SELTALIAListFile_Layout);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox listFile;
    }
}
