using System.Linq;
using System.Xml.Linq;

namespace Utilidades.Documento
{
    /// <summary>
    /// Concepto (renglón) del documento: sus atributos, los vacíos se omiten, y sus atributos adicionales.
    /// </summary>
    public class Concepto
    {
        private static readonly string[] nombres = { "cantidad", "unidad", "noIdentificacion", "descripcion", "valorUnitario", "importe" };
        private string[] valores;

        public Adicionales Adicional { get; set; }

        public Concepto(string cantidad, string unidad, string noIdentificacion, string descripcion, string valorUnitario, string importe)
        {
            valores = new[] { cantidad, unidad, noIdentificacion, descripcion, valorUnitario, importe };
        }

        internal XElement ToXml()
        {
            XElement xml = new XElement("Concepto", nombres.Select((n, i) => valores[i] == "" ? null : new XAttribute(n, valores[i])));
            if (Adicional != null)
            {
                xml.Add(Adicional.ToXml());
            }
            return xml;
        }
    }
}
