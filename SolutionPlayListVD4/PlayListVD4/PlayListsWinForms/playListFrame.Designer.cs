namespace PlayListsWinForms
{
    partial class playListFrame
    {
        private System.Windows.Forms.ContextMenuStrip popupMenuGrid;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        public System.Windows.Forms.DataGridView filesGrid;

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
            this.components = new System.ComponentModel.Container();
            this.filesGrid = new System.Windows.Forms.DataGridView();
            this.popupMenuGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.filesGrid)).BeginInit();
            this.popupMenuGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // filesGrid
            // 
            this.filesGrid.AllowUserToAddRows = false;
            this.filesGrid.AllowUserToDeleteRows = false;
            this.filesGrid.AllowUserToOrderColumns = true;
            this.filesGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.filesGrid.ContextMenuStrip = this.popupMenuGrid;
            this.filesGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filesGrid.Location = new System.Drawing.Point(0, 0);
            this.filesGrid.Name = "filesGrid";
            this.filesGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.filesGrid.Size = new System.Drawing.Size(552, 462);
            this.filesGrid.TabIndex = 0;
            this.filesGrid.DoubleClick += new System.EventHandler(this.filesGrid_DoubleClick);
            // 
            // popupMenuGrid
            // 
            this.popupMenuGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeToolStripMenuItem});
            this.popupMenuGrid.Name = "popupMenuGrid";
            this.popupMenuGrid.Size = new System.Drawing.Size(118, 26);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(117, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // playListFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filesGrid);
            this.Name = "playListFrame";
            this.Size = new System.Drawing.Size(552, 462);
            ((System.ComponentModel.ISupportInitialize)(this.filesGrid)).EndInit();
            this.popupMenuGrid.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
