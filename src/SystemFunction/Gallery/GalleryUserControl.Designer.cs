namespace ZWCAD.Cylaria.PowerPlugin.Global.SystemFunction.Gallery
{
    partial class GalleryUserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView_Gallery;
        private System.Windows.Forms.ListView listView_Gallery;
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
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView_Gallery = new System.Windows.Forms.TreeView();
            this.listView_Gallery = new System.Windows.Forms.ListView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView_Gallery);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listView_Gallery);
            this.splitContainer1.Size = new System.Drawing.Size(1709, 1359);
            this.splitContainer1.SplitterDistance = 569;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView_Gallery
            // 
            this.treeView_Gallery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Gallery.Location = new System.Drawing.Point(0, 0);
            this.treeView_Gallery.Name = "treeView_Gallery";
            this.treeView_Gallery.Size = new System.Drawing.Size(569, 1359);
            this.treeView_Gallery.TabIndex = 0;
            // 
            // listView_Gallery
            // 
            this.listView_Gallery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView_Gallery.Location = new System.Drawing.Point(0, 0);
            this.listView_Gallery.Name = "listView_Gallery";
            this.listView_Gallery.Size = new System.Drawing.Size(1136, 1359);
            this.listView_Gallery.TabIndex = 0;
            this.listView_Gallery.UseCompatibleStateImageBehavior = false;
            // 
            // GalleryUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 24F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "GalleryUserControl";
            this.Size = new System.Drawing.Size(1709, 1359);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
