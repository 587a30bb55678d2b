/*
 * The concepts of a CFDI 3.3 with their transferred taxes, as FileToTreeDataMap reads them.
 */
using System.Collections.Generic;

namespace ADD.DocsViewer.XmlData.Factura33
{
    public class Conceptos
    {
        public List<Concepto> LConceptos { get; set; } = new List<Concepto>();
    }

    public class Concepto
    {
        public string ClaveProdServ { get; set; }
        public string NoIdentificacion { get; set; }
        public string Cantidad { get; set; }
        public string ClaveUnidad { get; set; }
        public string Unidad { get; set; }
        public string Descripcion { get; set; }
        public string ValorUnitario { get; set; }
        public string Importe { get; set; }
        public string Descuento { get; set; }
        public List<Traslado> LTraslados { get; set; } = new List<Traslado>();
    }

    public class Traslado
    {
        public string Base { get; set; }
        public string Impuesto { get; set; }
        public string TipoFactor { get; set; }
        public string TasaOCuota { get; set; }
        public string Importe { get; set; }
    }
}
