/*
 * Docked panel listing the loaded documents. Its context menu looks up the selected item's text
 * through DocumentManager and starts a new process of this same executable with that document's
 * full path. With nothing selected it shows a warning instead.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ADD.DocsViewer.ViewerManager;

namespace ADD.DocsViewer.Documentos
{
	public partial class DocumentosCargadosTool : DockContent
    {
		public DocumentosCargadosTool()
		{
			InitializeComponent();
		}

		private void abrirDocumentoEnUnaNuevaVentanaToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var items = listDocumentos.SelectedItems;

			if (items.Count > 0)
			{
				var docElement = DocumentManager.GetDocument(items[items.Count - 1].Text);

				if (docElement != null)
				{
					// The quotes keep a path that contains spaces as a single command-line
					// argument.
					System.Diagnostics.Process.Start(Application.ExecutablePath, "\"" + docElement.FileFullPath + "\"")?.Dispose();
				}
			}
			else
			{
				MessageBox.Show("Debe seleccionar un archivo", "Alerta",	MessageBoxButtons.OK,MessageBoxIcon.Warning);
			}
		}
	}
}
