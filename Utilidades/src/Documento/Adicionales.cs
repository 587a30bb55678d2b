using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Utilidades.Documento
{
    /// <summary>
    /// Atributos adicionales de un documento o concepto: un nodo por tabla con los campos pedidos como atributos;
    /// el nodo lleva el nombre de la clase (AdicionalesNOM, AdicionalesNOMDET, ...).
    /// </summary>
    public class Adicionales
    {
        private XElement xml;

        public Adicionales()
        {
            xml = new XElement(GetType().Name);
        }

        public void setAtributos(string aTabla, Dictionary<string, string> aAtributos)
        {
            if (aAtributos.Count > 0)
            {
                xml.Add(new XElement(aTabla, aAtributos.Select(a => new XAttribute(a.Key, a.Value))));
            }
        }

        internal XElement ToXml()
        {
            return xml;
        }
    }

    //Adicionales del recibo de nómina
    public class AdicionalesNOM : Adicionales
    {
    }

    //Adicionales de un concepto del recibo de nómina
    public class AdicionalesNOMDET : Adicionales
    {
    }
}
