/*
 * Field tree pane, docked at the left: one checkable node per section, container and field of the
 * document's schema configuration.
 */
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ADD.DocsViewer.TreeViewData
{
    public class DatosJsonTool : DockContent
    {
        public TreeView treeView;

        public DatosJsonTool()
        {
            treeView = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
            Controls.Add(treeView);
            Text = "Datos";
            ShowHint = DockState.DockLeft;
            CloseButtonVisible = false;
        }
    }
}
