using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Utilidades.Documento;

namespace Utilidades
{
    /// <summary>
    /// Base de las consultas de un sistema (nóminas, factura comercial, contabilidad y bancos): arma el documento
    /// de datos de un formato con los campos pedidos ("Tabla.Campo,..."), leídos de la fila actual de la conexión.
    /// Cada campo se consulta como "Tabla.Campo as T_&lt;dos últimos caracteres de la tabla&gt;Campo".
    /// </summary>
    public abstract class Aplicativo
    {
        protected Sql conexion;
        protected DocumentoComercial documento;

        //Campos pedidos por tabla
        private Dictionary<string, List<string>> camposTabla = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        protected Aplicativo(Sql conexion)
        {
            this.conexion = conexion;
            documento = new DocumentoComercial();
        }

        public virtual void SetEmpresa(string aEmpresa)
        {
        }

        /// <summary>
        ///     Modo = 1 devuelve el GUID del documento DSL y otro diferente a uno el documento
        /// </summary>
        public virtual string QueryGenerico(string llave, string campos, int modo, string printvaluecero, string camposRDL = "")
        {
            return documento.ToString();
        }

        //Agrupa por tabla los campos separados en tabla, campo, tabla, campo... (las entradas vacías no cuentan)
        protected void agruparCampos(string[] aCampo)
        {
            camposTabla = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            string[] partes = aCampo.Select(c => c.Trim()).Where(c => c != "").ToArray();
            for (int i = 0; i + 1 < partes.Length; i += 2)
            {
                if (!camposTabla.ContainsKey(partes[i]))
                {
                    camposTabla[partes[i]] = new List<string>();
                }
                camposTabla[partes[i]].Add(partes[i + 1]);
            }
        }

        //Campos de la tabla para un SELECT: "Tabla.Campo as T_xxCampo,..."; "" si no se pidió ninguno
        protected string getCamposTabla(string aTabla)
        {
            return string.Join(",", getAliasTabla(aTabla).Select(a => aTabla + "." + a.Substring(4) + " as " + a));
        }

        protected string[] getAliasTabla(string aTabla)
        {
            List<string> campos;
            if (!camposTabla.TryGetValue(aTabla, out campos))
            {
                return new string[0];
            }
            return campos.Select(c => "T_" + aTabla.Substring(aTabla.Length - 2) + c).ToArray();
        }

        //Valores de la fila actual por nombre de campo (el alias sin "T_xx")
        protected Dictionary<string, string> getAtributosTabla(string[] aAlias)
        {
            Dictionary<string, string> atributos = new Dictionary<string, string>();
            foreach (string alias in aAlias.Select(a => a.Trim()))
            {
                atributos[alias.Substring(4)] = getValorAtributo(alias);
            }
            return atributos;
        }

        //Valor de una columna de la fila actual (sin distinguir mayúsculas); "" si no está o es nulo
        protected string getValorAtributo(string aColumna)
        {
            DataRow fila = conexion.FilaActual;
            if (fila == null || !fila.Table.Columns.Contains(aColumna) || fila[aColumna] == DBNull.Value)
            {
                return "";
            }
            object valor = fila[aColumna];
            return valor is DateTime ? ((DateTime)valor).ToString("s") : Convert.ToString(valor, CultureInfo.InvariantCulture);
        }

        //Atributos adicionales del documento: los campos pedidos de cada tabla, de la fila actual
        protected void setAdicionalesTDocumento(string[] aTablas)
        {
            foreach (string tabla in aTablas)
            {
                documento.Adicional.setAtributos(tabla, getAtributosTabla(getAliasTabla(tabla)));
            }
        }

        protected void SetValorAtrubuto(string aRuta, string aAtributo, string aValor)
        {
            documento.SetValorAtributo(aRuta, aAtributo, aValor);
        }
    }
}
