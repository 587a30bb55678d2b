using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Utilidades;
using Utilidades.Documento;

namespace FacturaComercial
{
    /// <summary>
    /// Documento de datos de una factura comercial: la llave "cSerieDocumento=..,cFolio=..,ciddocumentode=.." da el
    /// documento (MGW10008) y sus movimientos (MGW10010); los campos pedidos de esas tablas ("MGW10008.Campo,...")
    /// van como atributos adicionales del documento y de cada concepto.
    /// </summary>
    public class FacturaComercialQuerys : Aplicativo
    {
        private static readonly string[] nombresLlave = { "cSerieDocumento", "cFolio", "ciddocumentode" };

        public FacturaComercialQuerys(Sql conexion) : base(conexion)
        {
        }

        public override string QueryGenerico(string llave, string campos, int modo, string printvaluecero, string camposRDL = "")
        {
            string[] llaves = llave.Split(',', '=').Select(l => l.Trim()).ToArray();
            Dictionary<string, string> valores = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i + 1 < llaves.Length; i += 2)
            {
                valores[llaves[i]] = llaves[i + 1];
            }
            agruparCampos(campos.Split(',', '.'));

            documento.Adicional = new Adicionales();
            foreach (string nombre in nombresLlave)
            {
                SetValorAtrubuto("DocumentoComercial/IdentificacionComercial/Llave", nombre, valores[nombre]);
            }

            string camposDocumento = getCamposTabla("MGW10008");
            conexion.EjecutaQuery("SELECT MGW10008.ciddocumento as CAC08ciddocumento" + (camposDocumento == "" ? "" : " , " + camposDocumento) +
                " FROM MGW10008 WHERE MGW10008.cseriedocumento = @cSerieDocumento AND MGW10008.cfolio = @cFolio AND MGW10008.ciddocumentode = @ciddocumentode",
                nombresLlave.Select(n => new SqlParameter("@" + n, valores[n])).ToArray());
            if (conexion.hayRegistros())
            {
                string idDocumento = getValorAtributo("CAC08ciddocumento");
                setAdicionalesTDocumento(Definitions.Definitions.LLAVESENCABEZADO);

                string camposMovimiento = getCamposTabla("MGW10010");
                if (camposMovimiento != "")
                {
                    conexion.EjecutaQuery("SELECT " + camposMovimiento + " FROM MGW10010 WHERE MGW10010.ciddocumento = @ciddocumento",
                        new SqlParameter("@ciddocumento", idDocumento));
                    while (conexion.hayRegistros())
                    {
                        Concepto concepto = new Concepto("", "", "", "", "", "");
                        concepto.Adicional = new Adicionales();
                        concepto.Adicional.setAtributos("MGW10010", getAtributosTabla(getAliasTabla("MGW10010")));
                        documento.AgregarConcepto(concepto);
                        conexion.siguienteFila();
                    }
                }
            }
            conexion.CerrarConexion();
            return documento.ToString();
        }
    }
}
