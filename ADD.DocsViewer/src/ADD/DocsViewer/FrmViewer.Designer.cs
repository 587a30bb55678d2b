namespace ADD.DocsViewer
{
    partial class FrmViewer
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.lvDocumentos = new System.Windows.Forms.ListView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.abrirArchivoEnNuevaInstanciaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imgIcon = new System.Windows.Forms.ImageList(this.components);
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // dockPanel
            // 
            this.dockPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dockPanel.AutoScroll = true;
            this.dockPanel.Location = new System.Drawing.Point(0, 0);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(866, 507);
            this.dockPanel.TabIndex = 11;
            this.dockPanel.Theme = new ADD.DocsViewer.DocsViewerTheme();
            // 
            // lvDocumentos
            // 
            this.lvDocumentos.ContextMenuStrip = this.contextMenu;
            this.lvDocumentos.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lvDocumentos.LargeImageList = this.imgIcon;
            this.lvDocumentos.Location = new System.Drawing.Point(0, 502);
            this.lvDocumentos.MultiSelect = false;
            this.lvDocumentos.Name = "lvDocumentos";
            this.lvDocumentos.ShowItemToolTips = true;
            this.lvDocumentos.Size = new System.Drawing.Size(857, 33);
            this.lvDocumentos.TabIndex = 14;
            this.lvDocumentos.UseCompatibleStateImageBehavior = false;
            this.lvDocumentos.SelectedIndexChanged += new System.EventHandler(this.lvDocumentos_SelectedIndexChanged);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.abrirArchivoEnNuevaInstanciaToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(244, 26);
            // 
            // abrirArchivoEnNuevaInstanciaToolStripMenuItem
            // 
            this.abrirArchivoEnNuevaInstanciaToolStripMenuItem.Name = "abrirArchivoEnNuevaInstanciaToolStripMenuItem";
            this.abrirArchivoEnNuevaInstanciaToolStripMenuItem.Size = new System.Drawing.Size(243, 22);
            this.abrirArchivoEnNuevaInstanciaToolStripMenuItem.Text = "Abrir archivo en nueva instancia";
            this.abrirArchivoEnNuevaInstanciaToolStripMenuItem.Click += new System.EventHandler(this.abrirDocumentoEnNuevaInstanciaToolStripMenuItem_Click);
            // 
            // imgIcon
            // 
            this.imgIcon.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgIcon.ImageSize = new System.Drawing.Size(24, 24);
            this.imgIcon.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // FrmViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(857, 535);
            this.Controls.Add(this.lvDocumentos);
            this.Controls.Add(this.dockPanel);
            this.IsMdiContainer = true;
            this.Name = "FrmViewer";
            this.Text = "Vista Preliminar";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public WeifenLuo.WinFormsUI.Docking.DockPanel dockPanel;
        private System.Windows.Forms.ListView lvDocumentos;
        private System.Windows.Forms.ImageList imgIcon;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem abrirArchivoEnNuevaInstanciaToolStripMenuItem;
    }
}
