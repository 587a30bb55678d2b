/*
 * Form of an accounting report (balanza, catálogo, pólizas, auxiliares): one row per element of
 * the file that has attributes, with the element's name and one column per attribute.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace ADD.SchemaDocs.Generico
{
    public class FrmDatosXml : DockContent
    {
        protected DataGridView gridDatos;

        public FrmDatosXml()
        {
            gridDatos = new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = true,
                AllowUserToAddRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
            };
            gridDatos.Columns.Add("Nodo", "Nodo");
            Controls.Add(gridDatos);
        }

        public void LoadData(TreeView treeViewData, string filePath)
        {
            foreach (TreeNode node in treeViewData.Nodes)
            {
                AgregarFilas(node);
            }
        }

        private void AgregarFilas(TreeNode node)
        {
            var atributos = node.Tag as List<Tuple<string, string>>;
            if (atributos != null && atributos.Count > 0)
            {
                DataGridViewRow fila = gridDatos.Rows[gridDatos.Rows.Add()];
                fila.Cells["Nodo"].Value = node.Text.Trim();
                foreach (Tuple<string, string> atributo in atributos)
                {
                    if (atributo.Item1.StartsWith("xmlns") || atributo.Item1.StartsWith("xsi:"))
                    {
                        continue;
                    }
                    if (!gridDatos.Columns.Contains(atributo.Item1))
                    {
                        gridDatos.Columns.Add(atributo.Item1, atributo.Item1);
                    }
                    fila.Cells[atributo.Item1].Value = atributo.Item2;
                }
            }
            foreach (TreeNode hijo in node.Nodes)
            {
                AgregarFilas(hijo);
            }
        }
    }
}
