using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using FacturaComercial;
using Nominas;
using Utilidades;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// 008/009: the XML data document of a payroll receipt and of a commercial invoice, built from rows that a
    /// Sql answers per query (SQL Server is not here), and 008's connection repository.
    /// </summary>
    public class InterfazVelrilorFormatosTests
    {
        // Answers each query with the rows of the first entry whose text it contains, and keeps what it was asked
        private class FilasSql : Sql
        {
            public readonly List<string> Consultas = new List<string>();
            public readonly List<object> Valores = new List<object>();
            private readonly Dictionary<string, DataTable> _filas;

            public FilasSql(Dictionary<string, DataTable> filas) : base("localhost", "SQLEXPRESS", "ctEmpresa", "sa", "")
            {
                _filas = filas;
            }

            public override void EjecutaQuery(string aQuery, params SqlParameter[] aParametros)
            {
                Consultas.Add(aQuery);
                Valores.AddRange(aParametros.Select(p => p.Value));
                tabla = _filas.Where(f => aQuery.Contains(f.Key)).Select(f => f.Value).FirstOrDefault() ?? new DataTable();
                fila = 0;
            }
        }

        private static DataTable Filas(string columnas, params object[][] filas)
        {
            var tabla = new DataTable();
            foreach (string columna in columnas.Split(','))
            {
                tabla.Columns.Add(columna);
            }
            foreach (object[] fila in filas)
            {
                tabla.Rows.Add(fila);
            }
            return tabla;
        }

        [Fact]
        public void Nomina_ReciboDesdeLasFilas()
        {
            var sql = new FilasSql(new Dictionary<string, DataTable>
            {
                { "nomgenerales", Filas("NOM00nombreempresa,NOM00rfc", new object[] { "Empresa SA", "EMP010101AB1" }) },
                { "codigoempleado=' O''Ne 1 '", Filas("NOM01idempleado,NOM02idperiodo,NOM02numeroperiodo,NOM23periodotrabajo,NOM02Ejercicio,NOM23ejercicio,NOM43idDocumento,NOM43tipoDocumento",
                    new object[] { 5, 7, 3, 3, 2015, 2015, DBNull.Value, 0 }) },
                { "NOM43UUID", Filas("NOM43UUID,NOM02Ejercicio,T_01Nombre", new object[] { "U-1", 2015, "Ana" }) },
                { "FULL OUTER JOIN", Filas("T_04PNumeroConcepto,T_08PImporteTotal,T_04DNumeroConcepto,T_08DImporteTotal",
                    new object[] { 1, 100.5m, 52, 10m }, new object[] { 2, 20m, DBNull.Value, DBNull.Value }) },
            });
            var nomina = new NominasQuerys(sql);
            nomina.SetEmpresa("ctEmpresa");

            // campos without a trailing comma: the concept numbers are appended as fields of their own
            XElement xml = XElement.Parse(nomina.QueryGenerico(
                "ejercicio=2015, nombretipoperiodo= Sem■anal ,numeroperiodo= 3 ,codigoempleado= O'Ne 1 ,fechainicialpago=20150101,fechafinalpago=20150107",
                "NOM10001.Nombre,NOM10008.PImporteTotal,NOM10008.DImporteTotal", 2, "0"));

            string recibo = sql.Consultas.Single(c => c.Contains("SELECT Top 1"));
            Assert.Contains("NOM10023.nombretipoperiodo= ' Sem,anal '", recibo);
            Assert.Contains("NOM10002.numeroperiodo= '3'", recibo);
            Assert.Contains("NOM10001.codigoempleado=' O''Ne 1 '", recibo);
            Assert.Contains("NOM10043.fechaInicialPago = '20150101' AND NOM10043.fechafinalPago = '20150107'", recibo);
            Assert.Contains("r.rutaempresa = 'ctEmpresa'", sql.Consultas[0]);
            Assert.Contains("NOM10001.Nombre as T_01Nombre", sql.Consultas.Single(c => c.Contains("NOM43UUID")));
            string detalle = sql.Consultas.Single(c => c.Contains("FULL OUTER JOIN"));
            Assert.Contains("NOM10004.NumeroConcepto as T_04PNumeroConcepto", detalle);
            Assert.Contains("NOM10008.ImporteTotal as T_08DImporteTotal", detalle);
            Assert.Contains("WHERE NOM10008.idperiodo = '7' AND NOM10008.idempleado = '5'", detalle);
            Assert.Contains("NOM10008.importetotal <> 0", detalle);

            Assert.Equal("Empresa SA", (string)xml.Element("Emisor").Attribute("nombre"));
            Assert.Equal("U-1", (string)xml.Element("IdentificacionComercial").Attribute("UUID"));
            Assert.Equal("2015", (string)xml.Element("IdentificacionComercial").Element("Llave").Attribute("ejercicio"));
            Assert.Equal("Ana", (string)xml.Element("AdicionalesNOM").Element("NOM10001").Attribute("Nombre"));
            var conceptos = xml.Element("Conceptos").Elements("Concepto").Select(c => c.Element("AdicionalesNOMDET")).ToList();
            Assert.Equal(2, conceptos.Count);
            Assert.Equal("100.5", (string)conceptos[0].Element("NOM10008").Attribute("PImporteTotal"));
            Assert.Equal("52", (string)conceptos[0].Element("NOM10004").Attribute("DNumeroConcepto"));
            Assert.Equal("", (string)conceptos[1].Element("NOM10008").Attribute("DImporteTotal"));

            // on the same instance, an employee without a receipt row: nothing of the previous one is queried
            nomina.QueryGenerico("ejercicio=2015,nombretipoperiodo=Semanal,numeroperiodo=3,codigoempleado=002,fechainicialpago=20150101,fechafinalpago=20150107", "NOM10001.Nombre", 2, "0");
            Assert.Contains("NOM10001.idempleado =  ''", sql.Consultas.Last(c => c.Contains("NOM43UUID")));
            Assert.DoesNotContain("'5'", sql.Consultas.Last(c => c.Contains("FULL OUTER JOIN")));
        }

        [Fact]
        public void Nomina_Modo1DevuelveElGuidDelRecibo()
        {
            var sql = new FilasSql(new Dictionary<string, DataTable> { { "SELECT Top 1", Filas("NOM43guiddocumentoDSL", new object[] { "G-1" }) } });
            Assert.Equal("G-1", new NominasQuerys(sql).QueryGenerico("guid=AB'C", "", 1, "0"));
            Assert.Contains("NOM10043.GUIDDocumentoDSL = 'AB''C'", sql.Consultas.Single());

            Assert.Equal("0", new NominasQuerys(new FilasSql(new Dictionary<string, DataTable>())).QueryGenerico("guid=X", "", 1, "0"));
        }

        [Fact]
        public void FacturaComercial_DocumentoYMovimientos()
        {
            var sql = new FilasSql(new Dictionary<string, DataTable>
            {
                { "FROM MGW10008", Filas("CAC08ciddocumento,T_08cRazonSocial", new object[] { 99, "Cliente SA" }) },
                { "FROM MGW10010", Filas("T_10cUnidades", new object[] { 2 }, new object[] { 3.5m }) },
            });
            XElement xml = XElement.Parse(new FacturaComercialQuerys(sql).QueryGenerico(
                "cSerieDocumento=A, cFolio=15,ciddocumentode=4", "MGW10008.cRazonSocial,MGW10010.cUnidades", 2, "0"));

            Assert.Equal(new object[] { "A", "15", "4", "99" }, sql.Valores);
            Assert.Contains("MGW10010.cUnidades as T_10cUnidades", sql.Consultas[1]);
            Assert.Equal("15", (string)xml.Element("IdentificacionComercial").Element("Llave").Attribute("cFolio"));
            Assert.Equal("Cliente SA", (string)xml.Element("Adicionales").Element("MGW10008").Attribute("cRazonSocial"));
            Assert.Equal(new[] { "2", "3.5" }, xml.Element("Conceptos").Elements("Concepto")
                .Select(c => (string)c.Element("Adicionales").Element("MGW10010").Attribute("cUnidades")));
        }

        [Fact]
        public void RepositorioConexiones_PorGuidYCadena()
        {
            Type tipo = typeof(global::InterfazVelrilorFormatos.InterfazVelrilorFormatos).Assembly.GetType("InterfazVelrilorFormatos.SQL.RepositorioConexionesBD");
            object repositorio = Activator.CreateInstance(tipo, true);
            Func<string, object[], object> llamar = (metodo, args) => tipo.GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance, null,
                args.Select(a => a.GetType()).ToArray(), null).Invoke(repositorio, args);
            Func<string, Sql> abrir = guid => (Sql)llamar("AbrirConexion", new object[] { "127.0.0.1", "SQLEXPRESS", "ctEmpresa", "sa", "pw", guid });

            Sql uno = abrir("g1");
            Sql dos = abrir("g2");
            Assert.NotSame(uno, dos);
            Assert.Equal(2, llamar("getNumConexiones", new object[0]));

            Assert.Equal("", llamar("CerrarConexion", new object[] { uno, "g1" }));
            Assert.Equal(1, llamar("getNumConexiones", new object[0]));
            Assert.Equal("", llamar("CerrarConexion", new object[] { "127.0.0.1", "SQLEXPRESS", "ctEmpresa", "sa", "pw", "g2" }));
            Assert.Equal(0, llamar("getNumConexiones", new object[0]));
        }
    }
}
