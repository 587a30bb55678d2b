/*
 * Builds the rendered document from the schema configuration and the file's data map. A section
 * (vertical container) is a panel named ContenedorPanel_{Orden}; its containers are group boxes
 * holding one UCDatos per field (named Ctrl_{PadreId}_{label}) or, for Tipo "grid", a grid named
 * GridControl{ID} with one column per field (the name stripped to letters, digits and '_') and
 * one row per repeating element. These are the names the field tree of FrmViewer looks up.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ADD.DocsViewer.XmlData;
using ADD.DocsViewer.XmlData.Factura33;
using ADD.DTO.CatalogoDocs;
using ADD.SchemaDocs.Config;

namespace ADD.DocsViewer.Report
{
    public static class Contenedor
    {
        /// <summary>
        /// Returns one panel holding the sections of the given Orden. Controls docked at the top
        /// stack from the last added, so children are added from the last one up.
        /// </summary>
        public static Control CreateVContainer(int orden, SchemaConfig config, List<KeyValuePair<string, string>> mapResult,
            List<KeyValuePair<string, List<DataMapGridValue>>> mapGrids, string tipoDocumento, Metadatos metadatos, Conceptos conceptos)
        {
            Panel grupo = new Panel { Dock = DockStyle.Top, AutoSize = true };
            foreach (SchemaVContenedores v in config.VContenedor.Where(c => c.Orden == orden).Reverse())
            {
                Panel panel = new Panel { Name = $"ContenedorPanel_{orden}", Dock = DockStyle.Top, AutoSize = true, Visible = v.Visible, Padding = new Padding(4) };
                foreach (SchemaHContenedores h in config.HContenedor.Where(h => h.PadreID == v.ID).OrderByDescending(h => h.Orden))
                {
                    panel.Controls.Add(CreateHContainer(h, config, mapResult, mapGrids));
                }
                panel.Controls.Add(new Label { Text = v.Titulo, Dock = DockStyle.Top, Height = 24, Font = new Font(Control.DefaultFont.FontFamily, 11, FontStyle.Bold) });
                grupo.Controls.Add(panel);
            }
            return grupo;
        }

        private static Control CreateHContainer(SchemaHContenedores h, SchemaConfig config, List<KeyValuePair<string, string>> mapResult,
            List<KeyValuePair<string, List<DataMapGridValue>>> mapGrids)
        {
            GroupBox caja = new GroupBox { Text = h.Titulo, Dock = DockStyle.Top, AutoSize = true, Visible = h.Visible };
            List<SchemaDatos> datos = config.Datos.Where(d => d.PadreId == h.ID).ToList();
            if (h.Tipo.Contains("grid"))
            {
                DataGridView grid = new DataGridView
                {
                    Name = $"GridControl{h.ID}",
                    Dock = DockStyle.Top,
                    ReadOnly = true,
                    AllowUserToAddRows = false,
                    RowHeadersVisible = false,
                    AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
                };
                foreach (SchemaDatos d in datos)
                {
                    string nombre = Regex.Replace($"Ctrl_{d.PadreId}_{d.Label.Replace(":", string.Empty)}", "[^0-9a-zA-Z_]+", "");
                    grid.Columns.Add(nombre, d.Label.Replace(":", string.Empty));
                    grid.Columns[nombre].Visible = d.Visible;
                }
                // Each repeating element of the file is one grid of the data map; its values are
                // numbered by row within it.
                foreach (KeyValuePair<string, List<DataMapGridValue>> mapa in mapGrids)
                {
                    foreach (IGrouping<int, DataMapGridValue> renglon in mapa.Value.GroupBy(g => g.Row))
                    {
                        if (!datos.Any(d => renglon.Any(g => Coincide(g.Key, d.Campo))))
                        {
                            continue;
                        }
                        grid.Rows.Add(datos.Select(d => (object)renglon.Where(g => Coincide(g.Key, d.Campo)).Select(g => g.Value).FirstOrDefault()).ToArray());
                    }
                }
                grid.Height = grid.ColumnHeadersHeight + grid.Rows.Cast<DataGridViewRow>().Sum(r => r.Height) + 3;
                caja.Controls.Add(grid);
            }
            else
            {
                datos.Reverse();
                foreach (SchemaDatos d in datos)
                {
                    // The same names as the field tree's nodes for grouped and ungrouped containers.
                    string nombre = h.AgrupaDatos
                        ? $"Ctrl_{d.PadreId}_{Regex.Replace(d.Label, @"[^0-9a-zA-Z]*$", "")}"
                        : $"Ctrl_{d.PadreId}_{d.Label.Replace(":", string.Empty)}";
                    string valor = mapResult.Where(m => Coincide(m.Key, d.Campo)).Select(m => m.Value).FirstOrDefault();
                    caja.Controls.Add(new UCDatos(d.Label, valor) { Name = nombre, Dock = DockStyle.Top, Visible = d.Visible });
                }
            }
            return caja;
        }

        /// <summary>
        /// Data-map keys start with the parent element (the file's path for the root's attributes),
        /// so a field's key matches by its end.
        /// </summary>
        private static bool Coincide(string clave, string campo)
        {
            return clave == campo || clave.EndsWith("." + campo);
        }
    }
}
