/*
 * Schema configuration of a document kind: the vertical containers (sections, drawn one under
 * the other by Orden), the horizontal containers inside them (PadreID = section ID; Tipo "grid"
 * for repeating rows) and the fields (PadreId = container ID; Campo is the key of the file's data
 * map that the field shows, ending in element.attribute, e.g. "Comprobante.Emisor.Rfc").
 */
using System.Collections.Generic;

namespace ADD.SchemaDocs.Config
{
    public class SchemaConfig
    {
        public List<SchemaVContenedores> VContenedor { get; set; } = new List<SchemaVContenedores>();
        public List<SchemaHContenedores> HContenedor { get; set; } = new List<SchemaHContenedores>();
        public List<SchemaDatos> Datos { get; set; } = new List<SchemaDatos>();
    }

    public class SchemaVContenedores
    {
        public int ID { get; set; }
        public int Orden { get; set; }
        public string Titulo { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
    }

    public class SchemaHContenedores
    {
        public int ID { get; set; }
        public int PadreID { get; set; }
        public int Orden { get; set; }
        public string Etiqueta { get; set; } = string.Empty;
        public string Titulo { get; set; } = string.Empty;
        public string Tipo { get; set; } = string.Empty;
        public bool AgrupaDatos { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class SchemaDatos
    {
        public int PadreId { get; set; }
        public string Label { get; set; } = string.Empty;
        public string Campo { get; set; } = string.Empty;
        public bool Visible { get; set; } = true;
        public bool Repetible { get; set; }
    }
}
