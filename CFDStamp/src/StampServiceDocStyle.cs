using System.Xml;

namespace CFDStamp
{
    public class StampServiceDocStyle : IStampServiceDocStyle
    {
        /// <summary>
        /// El timbrado lee la empresa de la sesion al timbrar: no guarda relacion previa de sesiones
        /// </summary>
        public void RelateSessionWorker()
        {
        }

        /// <summary>
        /// Los datos del timbre fiscal de un comprobante guardado: recibe
        /// &lt;params&gt;&lt;param type='document' key='id' value='guid'/&gt;&lt;param type='session' key='id' value='guid'/&gt;&lt;/params&gt;
        /// y da &lt;Results&gt;&lt;Result key="UUID" value="..."/&gt;&lt;/Results&gt;; vacio si no esta timbrado
        /// </summary>
        public string GetTimbreItems(string xmlParams)
        {
            var parameters = new XmlDocument();
            parameters.LoadXml(xmlParams);
            XmlElement comprobante = StampService.GetComprobante(
                parameters.SelectSingleNode("/params/param[@type='session' and @key='id']/@value").Value,
                parameters.SelectSingleNode("/params/param[@type='document' and @key='id']/@value").Value);
            var timbre = (XmlElement)comprobante.SelectSingleNode("//*[local-name()='TimbreFiscalDigital' and namespace-uri()='http://www.sat.gob.mx/TimbreFiscalDigital']");
            if (timbre == null)
            {
                return string.Empty;
            }
            var results = new XmlDocument();
            XmlElement result = (XmlElement)results.AppendChild(results.CreateElement("Results")).AppendChild(results.CreateElement("Result"));
            result.SetAttribute("key", "UUID");
            result.SetAttribute("value", timbre.GetAttribute("UUID"));
            return results.OuterXml;
        }
    }
}
