using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Utilidades.Documento
{
    /// <summary>
    /// Documento XML de datos de un formato: nodos con atributos por ruta ("DocumentoComercial/Emisor"),
    /// los atributos adicionales del documento y sus conceptos.
    /// </summary>
    public class DocumentoComercial
    {
        private XElement raiz = new XElement("DocumentoComercial");
        private List<Concepto> conceptos = new List<Concepto>();

        public Adicionales Adicional { get; set; }

        public void AgregarConcepto(Concepto aConcepto)
        {
            conceptos.Add(aConcepto);
        }

        //La ruta empieza en el nodo raíz; los nodos que faltan se crean
        public void SetValorAtributo(string aRuta, string aAtributo, string aValor)
        {
            XElement nodo = raiz;
            foreach (string nombre in aRuta.Split('/').Skip(1))
            {
                if (nodo.Element(nombre) == null)
                {
                    nodo.Add(new XElement(nombre));
                }
                nodo = nodo.Element(nombre);
            }
            nodo.SetAttributeValue(aAtributo, aValor);
        }

        public override string ToString()
        {
            XElement xml = new XElement(raiz);
            if (Adicional != null)
            {
                xml.Add(Adicional.ToXml());
            }
            if (conceptos.Count > 0)
            {
                xml.Add(new XElement("Conceptos", conceptos.Select(c => c.ToXml())));
            }
            return xml.ToString();
        }
    }
}
