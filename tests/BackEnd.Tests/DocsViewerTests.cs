using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ADD.DocsViewer;
using ADD.DocsViewer.Report;
using ADD.DocsViewer.ViewerManager;
using ADD.DocsViewer.XmlData;
using Xunit;

namespace BackEnd.Tests
{
    public class DocsViewerTests : IDisposable
    {
        private const string Cfdi = "<cfdi:Comprobante xmlns:cfdi='http://www.sat.gob.mx/cfd/3' Version='3.3' Folio='{0}' TipoDeComprobante='I' Total='116.00'>" +
            "<cfdi:Emisor Rfc='EKU9003173C9' Nombre='Emisor'/><cfdi:Conceptos>" +
            "<cfdi:Concepto ClaveProdServ='01010101' Cantidad='1' Importe='60.00'><cfdi:Impuestos><cfdi:Traslados><cfdi:Traslado Base='60.00' Importe='9.60'/></cfdi:Traslados></cfdi:Impuestos></cfdi:Concepto>" +
            "<cfdi:Concepto ClaveProdServ='01010102' Cantidad='2' Importe='40.00'/></cfdi:Conceptos></cfdi:Comprobante>";
        private const string Balanza = "<BCE:Balanza xmlns:BCE='http://www.sat.gob.mx/esquemas/ContabilidadE/1_3/BalanzaComprobacion' Version='1.3'><BCE:Ctas NumCta='1020' Debe='10'/></BCE:Balanza>";

        private const string Dpiva = "<DD:DoctoDigital xmlns:DD='http://esquemas.clouda.sat.gob.mx/archivos/DoctosDigitales/1' Version='1.0' RFC='AAA010101AAA'><DD:TipoDoctoDigital/></DD:DoctoDigital>";
        private const string Retenciones = "<retenciones:Retenciones xmlns:retenciones='http://www.sat.gob.mx/esquemas/retencionpago/1' Version='1.0' FechaExp='2015-01-31T10:00:00'>" +
            "<retenciones:Totales><retenciones:ImpRetenidos Impuesto='01' TipoPagoRet='Pago definitivo'/></retenciones:Totales></retenciones:Retenciones>";

        private readonly string _dir = Path.Combine(Path.GetTempPath(), "docsviewer-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public DocsViewerTests()
        {
            Directory.CreateDirectory(_dir);
            AttributeControlStatus.SetFilePath(_dir);
            AttributeControlStatus.GetAttributeList();
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private string Archivo(string contenido)
        {
            string path = _dir + Guid.NewGuid().ToString("N") + ".xml";
            File.WriteAllText(path, contenido);
            return path;
        }

        [Fact]
        public void ReadsKindAndRegistersOneDataMapPerFile()
        {
            string primero = Archivo(string.Format(Cfdi, "1")), segundo = Archivo(string.Format(Cfdi, "2"));
            SchemaType tipo = ADD.DocsViewer.XmlData.XmlDocument.GetXmlData(primero);
            Assert.Equal(new[] { "CFDI", "3.3", "I" }, new[] { tipo.TipoDocumento, tipo.Version, tipo.TipoComprobante });
            Assert.Equal("Balanza", ADD.DocsViewer.XmlData.XmlDocument.GetXmlData(Archivo(Balanza)).TipoDocumento);

            Program.CargarDocumento(primero);
            Program.CargarDocumento(segundo);
            DataMapManager mapa = DataMapManagerList.GetDataMap(Path.GetFileName(primero));
            Assert.Equal("1", mapa.MapResult.Single(m => m.Key.EndsWith(".Comprobante.Folio")).Value);
            Assert.Equal("EKU9003173C9", mapa.MapResult.Single(m => m.Key == "Comprobante.Emisor.Rfc").Value);
            Assert.Equal(new[] { 1, 2 }, mapa.MapGrids.Single(g => g.Key == "Conceptos.Concepto").Value.Select(v => v.Row).Distinct());
            Assert.Equal(2, mapa.LConceptos.LConceptos.Count);
            Assert.Equal("9.60", mapa.LConceptos.LConceptos[0].LTraslados.Single().Importe);
            Assert.Equal("2", DataMapManagerList.GetDataMap(Path.GetFileName(segundo)).MapResult.Single(m => m.Key.EndsWith(".Comprobante.Folio")).Value);
        }

        [Fact]
        public void KeepsChoicesPerSchemaInAttributesFile()
        {
            Assert.True(File.Exists(_dir + "attributes.cfg"));
            Assert.Empty(AttributeControlStatus.GetAttributeList());
            var cfdi33 = new SchemaType { TipoDocumento = "CFDI", Version = "3.3", TipoComprobante = "I" };
            AttributeControlStatus.StatusAttribute("Ctrl_10_Folio", cfdi33, false, new AttributeGridControl());
            AttributeControlStatus.StatusAttribute("Ctrl_10_Folio", cfdi33, true, new AttributeGridControl());
            AttributeControlStatus.StatusAttribute("Ctrl_30_Cantidad", cfdi33, false, new AttributeGridControl { GridName = "GridControl30" });

            var guardados = AttributeControlStatus.GetAttributeList();
            Assert.Equal(2, guardados.Count);
            Assert.Equal("GridControl30", guardados.Single(a => a.Name == "Ctrl_30_Cantidad").GridControl.GridName);
            Assert.True(AttributeControlStatus.FindAttribute("Ctrl_10_Folio", cfdi33, false));
            Assert.False(AttributeControlStatus.FindAttribute("Ctrl_30_Cantidad", cfdi33, true));
            Assert.True(AttributeControlStatus.FindAttribute("Ctrl_30_Cantidad", new SchemaType { TipoDocumento = "CFDI", Version = "4.0", TipoComprobante = "I" }, true));
        }

        [Fact]
        public void FormShowsFilesWithStoredChoices_EachOnItsOwnPane()
        {
            var cfdi33 = new SchemaType { TipoDocumento = "CFDI", Version = "3.3", TipoComprobante = "I" };
            AttributeControlStatus.StatusAttribute("ContenedorPanel_1", cfdi33, false, new AttributeGridControl());
            string factura = Archivo(string.Format(Cfdi, "7")), balanza = Archivo(Balanza), otra = Archivo(string.Format(Cfdi, "8"));
            Program.CargarDocumento(factura);
            Program.CargarDocumento(balanza);
            Program.CargarDocumento(otra);

            using (var form = new FrmViewer())
            {
                form.Show();
                Application.DoEvents();
                DocViewerElement doc = DocumentManager.GetDocument(Path.GetFileName(factura));
                UCDatos folio = (UCDatos)doc.DocumentViewer.Controls.Find("Ctrl_10_Folio", true).Single();
                Assert.Contains(folio.Controls.Cast<Control>(), c => c.Text == "7");
                Assert.Equal(2, ((DataGridView)doc.DocumentViewer.Controls.Find("GridControl30", true).Single()).Rows.Count);
                Assert.NotNull(DocumentManager.GetDocument(Path.GetFileName(balanza)).BalanzaComp);
                Control seccion = DocumentManager.GetDocumentFirstDocument().DocumentViewer.Controls.Find("ContenedorPanel_1", true).Single();
                Assert.False(seccion.Visible);

                // another CFDI, once shown, takes the stored choice too, and a field unticked in its tree is its own
                ((ListView)form.Controls.Find("lvDocumentos", true).Single()).Items.Cast<ListViewItem>().Single(i => i.Text == Path.GetFileName(otra)).Selected = true;
                DocViewerElement segunda = DocumentManager.GetDocument(Path.GetFileName(otra));
                Assert.False(segunda.DocumentViewer.Controls.Find("ContenedorPanel_1", true).Single().Visible);
                segunda.TreeViewer.treeView.Nodes.Find("Ctrl_20_RFC", true).Single().Checked = false;
                Assert.True(segunda.DocumentViewer.Controls.Find("ContenedorPanel_2", true).Single().Visible);
                Assert.False(segunda.DocumentViewer.Controls.Find("Ctrl_20_RFC", true).Single().Visible);
                form.Close();
            }
        }

        [Fact]
        public void ShowsDpivaAndRetencionesBesideCfdi_EachWithItsOwnChoices()
        {
            string dpiva = Archivo(Dpiva), retenciones = Archivo(Retenciones);
            Program.CargarDocumento(Archivo(string.Format(Cfdi, "9")));
            Program.CargarDocumento(dpiva);
            Program.CargarDocumento(retenciones);

            using (var form = new FrmViewer())
            {
                form.Show();
                // The CFDI's "Emisor y receptor" has the name of the Retenciones' "Totales".
                DocumentManager.GetDocumentFirstDocument().TreeViewer.treeView.Nodes["ContenedorPanel_2"].Checked = false;
                ListView lista = (ListView)form.Controls.Find("lvDocumentos", true).Single();
                lista.Items.Cast<ListViewItem>().Single(i => i.Text == Path.GetFileName(dpiva)).Selected = true;
                UCDatos rfc = (UCDatos)DocumentManager.GetDocument(Path.GetFileName(dpiva)).DocumentViewer.Controls.Find("Ctrl_10_RFC", true).Single();
                Assert.Contains(rfc.Controls.Cast<Control>(), c => c.Text == "AAA010101AAA");
                lista.Items.Cast<ListViewItem>().Single(i => i.Text == Path.GetFileName(retenciones)).Selected = true;
                DocViewerElement doc = DocumentManager.GetDocument(Path.GetFileName(retenciones));
                Assert.True(doc.DocumentViewer.Visible);
                Assert.True(doc.DocumentViewer.Controls.Find("ContenedorPanel_2", true).Single().Visible);
                Assert.Equal("01", ((DataGridView)doc.DocumentViewer.Controls.Find("GridControl20", true).Single()).Rows[0].Cells[0].Value);
                form.Close();
            }
        }

        [Fact]
        public void KeepsGroupedSubSectionChoiceOverRestart()
        {
            Program.CargarDocumento(Archivo(string.Format(Cfdi, "5")));
            using (var form = new FrmViewer())
            {
                form.Show();
                DocumentManager.GetDocumentFirstDocument().TreeViewer.treeView.Nodes["ContenedorPanel_2"].Checked = false;
                form.Close();
            }

            using (var form = new FrmViewer())
            {
                TreeNode seccion = DocumentManager.GetDocumentFirstDocument().TreeViewer.treeView.Nodes["ContenedorPanel_2"];
                Assert.False(seccion.Nodes["ContenedorSubPanelGrid_2_20"].Checked);
                Assert.False(seccion.Nodes["ContenedorSubPanelGrid_2_21"].Checked);
            }
        }
    }
}
