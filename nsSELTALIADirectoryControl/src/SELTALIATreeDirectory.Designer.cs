namespace nsSELTALIADirectoryControl
{
    partial class SELTALIATreeDirectory
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.treeData = new System.Windows.Forms.TreeView();
            this.ilistData = new nsSELTALIADirectoryControl.SELTALIADirectoryControlImage( this.components );
            this.SuspendLayout();
            // 
            // treeData
            // 
            this.treeData.Location = new System.Drawing.Point( 0, 0 );
            this.treeData.Margin = new System.Windows.Forms.Padding( 2 );
            this.treeData.Name = "treeData";
            this.treeData.Size = new System.Drawing.Size( 474, 441 );
            this.treeData.TabIndex = 0;
            this.treeData.AfterExpand += new System.Windows.Forms.TreeViewEventHandler( this.treeData_AfterExpand );
            this.treeData.AfterSelect += new System.Windows.Forms.TreeViewEventHandler( this.treeData_AfterSelect );
            // 
            // SELTALIATreeDirectory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.treeData );
            this.Margin = new System.Windows.Forms.Padding( 2 );
            this.Name = "SELTALIATreeDirectory";
            this.Size = new System.Drawing.Size( 447, 441 );
            this.Layout += new System.Windows.Forms.LayoutEventHandler( this.SELTALIATreeDirectory_Layout );
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.TreeView treeData;
        private SELTALIADirectoryControlImage ilistData;
    }
}
