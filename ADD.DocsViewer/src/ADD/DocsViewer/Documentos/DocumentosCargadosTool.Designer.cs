namespace ADD.DocsViewer.Documentos
{
	partial class DocumentosCargadosTool
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentosCargadosTool));
			this.listDocumentos = new System.Windows.Forms.ListView();
			this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.IconosDocs = new System.Windows.Forms.ImageList(this.components);
			this.contextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// listDocumentos
			// 
			this.listDocumentos.ContextMenuStrip = this.contextMenu;
			this.listDocumentos.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listDocumentos.LargeImageList = this.IconosDocs;
			this.listDocumentos.Location = new System.Drawing.Point(0, 0);
			this.listDocumentos.MultiSelect = false;
			this.listDocumentos.Name = "listDocumentos";
			this.listDocumentos.Size = new System.Drawing.Size(785, 41);
			this.listDocumentos.TabIndex = 0;
			this.listDocumentos.UseCompatibleStateImageBehavior = false;
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(285, 26);
			// 
			// abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem
			// 
			this.abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem.Name = "abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem";
			this.abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem.Size = new System.Drawing.Size(284, 22);
			this.abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem.Text = "Abrir documento en una nueva ventana";
			this.abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem.Click += new System.EventHandler(this.abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem_Click);
			// 
			// IconosDocs
			// 
			this.IconosDocs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("IconosDocs.ImageStream")));
			this.IconosDocs.TransparentColor = System.Drawing.Color.Transparent;
			this.IconosDocs.Images.SetKeyName(0, "Programming-Xml-icon.png");
			// 
			// DocumentosCargadosTool
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.ClientSize = new System.Drawing.Size(785, 41);
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add(this.listDocumentos);
			this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
			this.Name = "DocumentosCargadosTool";
			this.Text = "Documentos";
			this.contextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
		private System.Windows.Forms.ImageList IconosDocs;
		public System.Windows.Forms.ListView listDocumentos;
		private System.Windows.Forms.ContextMenuStrip contextMenu;
		private System.Windows.Forms.ToolStripMenuItem abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem;
	}
}
