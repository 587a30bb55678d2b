/*
 * Builds a payroll receipt document from a SQL database, given a key string and a field list, or
 * in mode 1 returns only the receipt's DSL GUID. QueryGenerico splits the keys and then calls a
 * fixed sequence. mAddParametros fills the issuer. estableceParametrosBusqueda resolves the
 * employee, period, document and payment dates into instance fields. mAddMaestro and mAddDetalle
 * then build SQL from those fields and copy each result into the shared documento. Column lists
 * come from getCamposTabla per table and are rewritten by text replacement into SQL expressions
 * and scalar subqueries, so estableceParametrosBusqueda has to run before any query builder that
 * reads its fields.
 */
using System;
using Utilidades;
using Nominas.Definitions;
using System.Globalization;
using Utilidades.Documento;
using System.Linq;

namespace Nominas {
	public class NominasQuerys : Aplicativo {
		/// <summary>
		/// QueryGenerico reassigns imprimirConceptosTotalCero from printvaluecero on every call, so
		/// its initializer has no lasting effect. busquedaGUIDDSL picks the WHERE clause
		/// dameQryParametrosRecibo builds, and esPeriodoVigente picks between current-period and
		/// historical tables in every later query.
		/// </summary>
		private bool esPeriodoVigente, busquedaGUIDDSL, imprimirConceptosTotalCero = false;
        /// <summary>
        /// estableceParametrosBusqueda fills these from the first row of the receipt lookup, and
        /// they are concatenated straight into the SQL of the header, detail and function queries;
        /// a null here turns into an empty literal '' in that SQL.
        /// </summary>
        private string idPeriodoSeleccionado, idEmpleado, GUIDDocumentoDSL, fechaInicioPago, fechaFinPago, idDocumento, idTipoPeriodo;
		/// <summary>
		/// Reset to Normal on each lookup; Finiquito and Reingreso switch the amount source to
		/// NOM10044 keyed by document instead of by period and employee.
		/// </summary>
		private Definitions.Definitions.TiposDocumentos tipoDocumento;
        /// <summary>
        /// Tokens of the key string split on both ',' and '=', so keys sit at even indexes and
        /// their values at odd ones; "a=1,b=2" becomes a, 1, b, 2.
        /// </summary>
        string[] llaves;
        string[] campo;
        /// <summary>
        /// Matched against rutaempresa in mAddParametros; this default stays until SetEmpresa
        /// replaces it.
        /// </summary>
        private string _Empresa = "ctDemo";

		public NominasQuerys(Sql conexion):base(conexion) {}

        public override void SetEmpresa(string aEmpresa) {
            this._Empresa = aEmpresa;
        }

		/// <summary>
		///     Modo = 1 devuelve el GUID del documento DSL y otro diferente a uno el documento
		/// </summary>
		public override string QueryGenerico(string llave, string campos, int modo, string printvaluecero, string camposRDL = "") {

            // Every mode other than 1 builds the whole document and returns documento.ToString();
            // mode 2 only adds the concept-number fields first.
            int i = 0;
            // A comma inside a key value or field name is sent as this character so the splits
            // below do not cut there; each token gets its commas back right after splitting.
            char sustitutoComa = '■';

            // Any value other than "0", null included, turns printing of zero-total concepts on,
            // which drops the importetotal <> 0 filter in dameQryDetalle.
            if (printvaluecero == "0") { imprimirConceptosTotalCero = false; } else { imprimirConceptosTotalCero = true; }

            // Each concept-number field is appended only when its exact text is absent from
            // campos, so a second call with the same list adds nothing twice.
            if (modo == 2) {
                campos += campos.IndexOf("NOM10004.PNumeroConcepto")==-1? ",NOM10004.PNumeroConcepto" : "";
                campos += campos.IndexOf("NOM10004.DNumeroConcepto")==-1? ",NOM10004.DNumeroConcepto" : "";
            }
            
            // Without a GUID key, dameQryParametrosRecibo reads the values at indexes 1, 3, 5, 7,
            // 9 and 11, so the string needs at least twelve tokens in that order or an
            // IndexOutOfRangeException is raised; with a GUID key only index 1 is read.
            llaves = llave.Split(',', '=');
            // Also split on '.', so table prefixes and column names become separate tokens.
            campo = campos.Split(',', '.');

            foreach(string s in llaves) {
                llaves[i] = llaves[i].Replace(sustitutoComa, ',');
                i++;
            }

            i = 0;

            foreach (string s in campo) {
                campo[i] = campo[i].Replace(sustitutoComa, ',');
                i++;
            }

            int index = 0;
            // Trims each token except the first and the value right after a "codigoempleado" or
            // "nombretipoperiodo" key, so those two values reach the SQL with their surrounding
            // spaces. The key is compared after its own trimming, except at index 0, which is
            // never trimmed.
            foreach (string l in llaves) {
                if (index > 0 && llaves[index - 1] != "codigoempleado" && llaves[index - 1] != "nombretipoperiodo") {
                    llaves[index] = l.Trim();
                }
                index++;
            }
            // An empty field list only skips agruparCampos; the key handling and queries still
            // run.
            if (campos != "") agruparCampos(campo);
            string guidDocumento = string.Empty;

            // Case-insensitive, so "GUID" or "Guid" as the first key also switches the lookup to
            // search by document GUID.
            busquedaGUIDDSL = llaves[0].Equals("guid", StringComparison.OrdinalIgnoreCase);

            // Mode 1 runs only the receipt lookup and returns before any document is built, giving
            // "0" both when no row matches and when the matched GUID is empty.
            if (modo == 1) {
                conexion.EjecutaQuery(dameQryParametrosRecibo(llaves));
                if (conexion.hayRegistros()) {
                    getAtributosTabla(new string[0]);
                    guidDocumento = getValorAtributo("NOM43guiddocumentoDSL");
                    if(guidDocumento == "") guidDocumento = "0";
                    conexion.CerrarConexion();
                    return guidDocumento;
                }
                conexion.CerrarConexion();
                return "0";
            }
            // A new AdicionalesNOM replaces the document's Adicional. The connection is closed
            // once, after every query of the build has run.
            documento.Adicional = new AdicionalesNOM();
            mAddParametros();
            estableceParametrosBusqueda(llaves);
            mAddMaestro(llaves);
            mAddDetalle(llaves);
            mAddTotales();
            conexion.CerrarConexion();
            return documento.ToString();
		}
		
		/// <summary>
		/// Reads the company name and a composed RFC by pairing the local NOM10000 with the
		/// nomgenerales catalog row whose rutaempresa equals _Empresa, and writes both onto the
		/// Emisor node.
		/// </summary>
		public void mAddParametros() {

            string strProducto = string.Empty;
            string strparam = string.Empty;
            // Extra configured NOM10000 fields are rewritten by procesaCamposCompuestosMaestro and
            // prefixed with a comma so they follow the two fixed columns; an empty configuration
            // adds nothing.
            string camposEmpresa = getCamposTabla("NOM10000");
            if (camposEmpresa != "") {
                camposEmpresa = procesaCamposCompuestosMaestro(camposEmpresa);
                camposEmpresa = " , " + camposEmpresa;
            }
            //Now _Empresa no es Default: ctDemo sino que recibe el valor del path del filtro activo.
            conexion.EjecutaQuery("SELECT r.nombreempresa as NOM00nombreempresa ,  NOM10000.rfc + CONVERT(VARCHAR(6),NOM10000.fechaconstitucion,12) + NOM10000.homoclave as NOM00rfc " + camposEmpresa + " FROM nom10000 ,   nomgenerales.dbo.nom10000 r   WHERE  r.rutaempresa = '"+ escapaSql(_Empresa) +"' ");
            // The RFC is rfc + fechaconstitucion in style 12 (six digits, yymmdd) + homoclave.
            // When no catalog row matches, no Emisor attribute is set.
            if(conexion.hayRegistros()){
                strparam = "DocumentoComercial/Emisor";

                strProducto = getValorAtributo("NOM00nombreempresa");
                resuelveNodo(strparam, "nombre", strProducto);

                strProducto = getValorAtributo("NOM00rfc");
                resuelveNodo(strparam, "rfc", strProducto);

                setAdicionalesTDocumento(Definitions.Definitions.LLAVESEMPRESA);
            }
        }

        /// <summary>
        /// Runs the header query built from the resolved ids and copies the UUID, the period,
        /// employee and payment-date values into IdentificacionComercial and its Llave node. Only
        /// the current row is read, and an empty result leaves these attributes unset.
        /// </summary>
        public void mAddMaestro(string[] llaves) {

            string strProducto = string.Empty;
            string campoAtributoXML = string.Empty;
            string _Qry = dameQryMaestro(llaves);

            conexion.EjecutaQuery(_Qry);

            if (conexion.hayRegistros()){
                campoAtributoXML = "DocumentoComercial/IdentificacionComercial";
                
                strProducto = getValorAtributo("NOM43UUID");
                resuelveNodo(campoAtributoXML, "UUID", strProducto);

                campoAtributoXML = "DocumentoComercial/IdentificacionComercial/Llave";

                //Parámetros tipo periodo
                strProducto = getValorAtributo("NOM02EJERCICIO");
                resuelveNodo(campoAtributoXML, "ejercicio", strProducto);

                strProducto = getValorAtributo("NOM23NOMBRETIPOPERIODO");
                resuelveNodo(campoAtributoXML, "tipoperiodo", strProducto);

                strProducto = getValorAtributo("NOM02NUMEROPERIODO");
                resuelveNodo(campoAtributoXML, "numeroperiodo", strProducto);

                //parámetro Código de empleado
                strProducto = getValorAtributo("NOM01CODIGOEMPLEADO");
                resuelveNodo(campoAtributoXML, "codigoempleado", strProducto);

                //parámetro Fecha inicial inicio y fin periodo
                strProducto = getValorAtributo("NOM43FECHAINICIALPAGO");
                resuelveNodo(campoAtributoXML, "fechainicialpago", strProducto);

                strProducto = getValorAtributo("NOM43FECHAFINALPAGO");
                resuelveNodo(campoAtributoXML, "fechafinalpago", strProducto);

                //PARAGRREGAR ATRIBUTEOS ADICIONALES
                setAdicionalesTDocumento(Definitions.Definitions.LLAVESENCABEZADO);
            }
        }

        public void mAddTotales() { }

        /// <summary>
        /// Adds one Concepto per row of the detail query, where a row holds one perception beside
        /// one deduction. For each table in LLAVESDETALLE, the configured aliases are read from the
        /// current row and stored under that table's name.
        /// </summary>
        public void mAddDetalle(string[] llaves) {
            string strQry = "";
            
            strQry = dameQryDetalle();
            conexion.EjecutaQuery(strQry);

            if (conexion.hayRegistros()) {
                do {
                    // All six constructor values are empty; row data reaches the concept only
                    // through its Adicional attributes.
                    Concepto concepto = new Concepto("", "", "", "", "", "");
                    concepto.Adicional = new AdicionalesNOMDET();

                    foreach (string tabla in Definitions.Definitions.LLAVESDETALLE) {
                        string[] tDeta = new string[] { ",", "as" };
                        // Splitting on "," and "as" and keeping pieces that contain "T_" leaves
                        // just the aliases, spaces kept: "NOM10004.Descripcion as
                        // T_04PDescripcion" yields " T_04PDescripcion".
                        string[] alias = getCamposTabla(tabla).Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_")).ToArray();
                        concepto.Adicional.setAtributos(tabla, getAtributosTabla(alias));
                    }

                    documento.AgregarConcepto(concepto);
                } while (conexion.siguienteFila());
            }
        }

        public void mAddTotalesMovimiento() { }

        public void resuelveNodo(string path, string atr, string valor) {
            SetValorAtrubuto(path, atr, valor);
        }

        /// <summary>
        /// Returns at most one row (TOP 1) with the employee, period, period type and receipt ids
        /// and their dates as style 112 text (yyyymmdd), the format that esFecha and the incidence
        /// date filter expect.
        /// </summary>
        protected string dameQryParametrosRecibo(string[] llaves) {
            string query = " SELECT Top 1 NOM10001.idempleado as NOM01idempleado,NOM10002.idperiodo as NOM02idperiodo,   NOM10002.numeroperiodo as NOM02numeroperiodo,NOM10002.ejercicio as NOM02Ejercicio,NOM10023.ejercicio as NOM23ejercicio,NOM10023.idtipoperiodo as NOM23idTipoPeriodo,  NOM10023.periodotrabajo as NOM23periodotrabajo,NOM10043.idDocumento as NOM43idDocumento,NOM10043.guiddocumentoDSL as NOM43guiddocumentoDSL,  NOM10043.TipoDocumento as NOM43tipoDocumento,CONVERT(VARCHAR(8),NOM10043.fechaInicialPago,112) as NOM43fechaInicialPago, CONVERT(VARCHAR(8),NOM10043.FechaFinalPago,112) as NOM43fechaFinalPago,  CONVERT(VARCHAR(8),NOM10002.fechainicio,112) as NOM02fechainicio, CONVERT(VARCHAR(8),NOM10002.fechafin,112) as NOM02fechafin ";
            if (busquedaGUIDDSL) {
                // Starts from the receipt and left-joins outward. An unknown GUID returns no row,
                // while a receipt without a matching employee or period still returns one with
                // those columns null.
                query += " FROM nom10043   LEFT JOIN NOM10002   ON NOM10002.idperiodo = NOM10043.idperiodo  LEFT JOIN NOM10001   ON NOM10001.idempleado = NOM10043.IdEmpleado  LEFT JOIN nom10034   ON NOM10034.idEmpleado = NOM10001.idempleado AND NOM10034.cidperiodo = NOM10002.idperiodo   LEFT JOIN NOM10023   ON NOM10023.idtipoperiodo= NOM10034.idtipoperiodo  WHERE  NOM10043.GUIDDocumentoDSL = '" + escapaSql(llaves[1]) +"' ";
            } else {
                // Starts from the employee, so an existing codigoempleado returns a row even when
                // no period or receipt matches. Only receipts with estado = 3 are joined, and the
                // payment dates narrow that join only when both parse as yyyyMMdd, which lets them
                // go into the SQL unescaped.
                string filtroRecibo = "";
                if (esFecha(llaves[9]) && esFecha(llaves[11])) filtroRecibo = " AND NOM10043.fechaInicialPago = '" + llaves[9] + "' AND NOM10043.fechafinalPago = '" + llaves[11] + "' ";
                query += " FROM nom10001  LEFT JOIN NOM10023   ON NOM10023.nombretipoperiodo= '" + escapaSql(llaves[3]) + "'  LEFT JOIN NOM10002   ON NOM10002.numeroperiodo= '" + escapaSql(llaves[5]) + "' AND NOM10002.ejercicio= '" + escapaSql(llaves[1]) + "' AND NOM10002.idtipoperiodo = NOM10023.idtipoperiodo   LEFT JOIN NOM10043   ON NOM10001.idempleado= NOM10043.idempleado AND  NOM10002.idperiodo= NOM10043.idperiodo AND NOM10043.estado = 3" + filtroRecibo + " WHERE  NOM10001.codigoempleado='" + escapaSql(llaves[7]) + "' ";
            }
            return query;
        }

        /// <summary>
        /// Resets every field first, so values from an earlier call cannot leak into this one when
        /// the lookup finds no row or stops midway.
        /// </summary>
        protected void estableceParametrosBusqueda(string[] llaves) {
            idEmpleado = idTipoPeriodo = idPeriodoSeleccionado = idDocumento = GUIDDocumentoDSL = fechaInicioPago = fechaFinPago = null;
            esPeriodoVigente = false;
            tipoDocumento = Definitions.Definitions.TiposDocumentos.Normal;
            conexion.EjecutaQuery(dameQryParametrosRecibo(llaves));
            if (conexion.hayRegistros()) {
                try {
                    idEmpleado = getValorAtributo("NOM01idempleado");
                    idTipoPeriodo = getValorAtributo("NOM23idTipoPeriodo");
                    idPeriodoSeleccionado = getValorAtributo("NOM02idperiodo");
                    // The selected period is current when its number and year equal the period
                    // type's periodotrabajo and ejercicio; both sides are compared as text.
                    esPeriodoVigente = getValorAtributo("NOM02numeroperiodo") == getValorAtributo("NOM23periodotrabajo") && getValorAtributo("NOM02Ejercicio") == getValorAtributo("NOM23ejercicio");
                    idDocumento = getValorAtributo("NOM43idDocumento");
                    GUIDDocumentoDSL = getValorAtributo("NOM43guiddocumentoDSL");

                    // With no receipt in the current period, the period's own start and end dates
                    // serve as payment dates; otherwise the receipt's dates are used.
                    if (idDocumento == "" && esPeriodoVigente){
                        fechaInicioPago = getValorAtributo("NOM02fechainicio");
                        fechaFinPago = getValorAtributo("NOM02fechafin");
                    } else {
                        fechaInicioPago = getValorAtributo("NOM43fechaInicialPago");
                        fechaFinPago = getValorAtributo("NOM43fechaFinalPago");
                    }
                    // An empty or non-numeric value makes Convert.ToInt32 throw. The empty catch
                    // then keeps the Normal default, and every field assigned above keeps its
                    // value.
                    tipoDocumento = (Definitions.Definitions.TiposDocumentos)Convert.ToInt32(getValorAtributo("NOM43tipoDocumento"));
                } catch { }
            }
        }

        /// <summary>
        /// Selects fixed header columns plus the configured fields of each joined table, filtered
        /// to the one employee resolved earlier.
        /// </summary>
        protected string dameQryMaestro(string[] llaves) {
            string campos, tabla;

            string from = " FROM nom10001 ";
            string condicion;

            // NOM10002 is the selected period. p2 is the period of the employee's own period type
            // whose start and end enclose the selected period's range.
            string tablaNomina = " LEFT JOIN NOM10002   ON NOM10002.idperiodo = '" + idPeriodoSeleccionado + "'  LEFT JOIN NOM10002 p2 ON p2.idtipoperiodo = NOM10001.idtipoperiodo AND NOM10002.fechainicio >= p2.fechainicio AND NOM10002.fechafin <= p2.fechafin ";
            string tablaRecibo = " LEFT JOIN NOM10043   ON NOM10043.IdDocumento = '" + idDocumento + "' AND NOM10043.IdEmpleado = '" + idEmpleado+ "' AND NOM10043.idperiodo = '"+ idPeriodoSeleccionado +"'";
            // Takes NOM10034 rows for p2's period when it exists and otherwise for the selected
            // period, through ISNULL on the joined id.
            string tablaGenerales = " LEFT JOIN nom10034   ON NOM10034.idEmpleado = NOM10001.idempleado AND NOM10034.cidperiodo = ISNULL(p2.idperiodo,NOM10002.idperiodo) ";
            string tablaTiposPeriodo = " LEFT JOIN NOM10023   ON NOM10023.idtipoperiodo= '" + idTipoPeriodo + "' ";            
            string tablaDepartamentos = " LEFT JOIN NOM10003   ON NOM10003.iddepartamento= NOM10034.iddepartamento ";
            string tablaPuesto = " LEFT JOIN NOM10006   ON NOM10006.idpuesto= NOM10034.idpuesto ";
            string tablaTurno = " LEFT JOIN NOM10032   ON NOM10032.idturno = NOM10034.idturno ";
            string tablaRegistros = " LEFT JOIN NOM10035   ON NOM10035.cidregistropatronal = NOM10034.cidregistropatronal ";

            condicion = " WHERE  NOM10001.idempleado =  '" + idEmpleado +"'";
            // Join order is fixed: p2 comes before NOM10034 uses it, and NOM10034 comes before the
            // NOM10032, NOM10003, NOM10006 and NOM10035 joins that read its columns. NOM10032 is
            // always joined, and f_TOTALHORASTRABAJADAS relies on it.
            tabla = from + tablaNomina + tablaRecibo + tablaGenerales + tablaTiposPeriodo + tablaTurno;
            campos = " SELECT  NOM10001.codigoempleado as NOM01codigoempleado, NOM10002.numeroperiodo as NOM02numeroperiodo, NOM10002.ejercicio as NOM02Ejercicio,  NOM10023.nombretipoperiodo as NOM23nombretipoperiodo,NOM10043.fechaInicialPago as NOM43fechaInicialPago, NOM10043.FechaFinalPago as NOM43fechaFinalPago,  NOM10043.UUID as NOM43UUID ";

            string camposTablaRecibos = getCamposTabla("NOM10043");
            if (camposTablaRecibos != "") {
                campos += " , " + camposTablaRecibos;
            }
            
            string camposPeriodos = getCamposTabla("NOM10002");
            if(camposPeriodos != "") {
                campos += " , " + camposPeriodos;
            }
            
            string camposEmpleado = getCamposEmpleado();
            if (camposEmpleado != "") {
                camposEmpleado = procesaCamposCompuestosMaestro(camposEmpleado);
                campos += " , " + camposEmpleado;
            }
            
            string campoTipoPeriodo = getCamposTabla("NOM10023");
            if (campoTipoPeriodo != "") {
                campos += " , " + campoTipoPeriodo;
            }

            string camposTurnos = getCamposTabla("NOM10032");
            if (camposTurnos != "") {
                campos += " , " + camposTurnos;
            }

            string camposDepartamento = getCamposTabla("NOM10003");
            // NOM10003, NOM10006 and NOM10035 are joined only when one of their fields is
            // requested, so an empty configuration keeps those joins out of the query.
            if (camposDepartamento != "") {
                campos += " , " + camposDepartamento;
                tabla += tablaDepartamentos;
            }
            
            string camposPuesto = getCamposTabla("NOM10006");
            if (camposPuesto != "") {
                campos += " , " + camposPuesto;
                tabla += tablaPuesto;
            }

            string camposRegistro = getCamposTabla("NOM10035");
            if (camposRegistro != "") {
                campos += " , " + camposRegistro;
                tabla += tablaRegistros;
            }

            string camposFunciones = getCamposTabla("NOMFUNCIONES");
            // NOMFUNCIONES names no real table; procesaFunciones swaps each known name for a
            // scalar subquery or expression before the text reaches SQL.
            if(camposFunciones != ""){
                campos += " , " + procesaFunciones(camposFunciones);
            }
                
            return campos + tabla + condicion;

        }

        /// <summary>
        /// Builds a ranked subquery per concept type and full-outer-joins them on rank, so the nth
        /// perception and nth deduction share a row. With 3 perceptions and 1 deduction there are 3
        /// rows, the last two with D columns null and DNumConcepto 99999, so ORDER BY puts rows
        /// lacking a perception last.
        /// </summary>
        protected string dameQryDetalle() {
            string tabla, joinPeriodo, joinConcepto, joinIncidencias, joinPrestamos, condicion, filtroPercepciones, tablaConDeta, querySelect, camposCompuestos;
            string[] tDeta = { "," };
            // Both strings start from the same SELECT. filtroPercepciones becomes the 'P' subquery
            // and querySelect the 'D' one, and rank() gives concepts with equal numeroconcepto the
            // same fila.
            querySelect = filtroPercepciones = " SELECT rank() OVER (ORDER BY NOM10004.numeroconcepto) as fila, NOM10004.numeroconcepto as NOM04numeroconcepto  ";
            tabla = " FROM NOM10043 ";
            joinPeriodo = " JOIN NOM10004 ON NOM10004.idconcepto = NOM10008.idconcepto ";
            joinIncidencias = " LEFT JOIN NOM10017 ON NOM10017.idempleado = NOM10008.idempleado AND NOM10017.idconcepto = NOM10008.idconcepto ";
            joinPrestamos = " LEFT JOIN nom10040 ON NOM10040.IdEmpleado = NOM10008.idempleado AND NOM10040.idconcepto = NOM10008.idconcepto ";
            condicion = " WHERE NOM10043.idDocumento = '" + idDocumento + "' ";
            string tablaMontos;
            // Whichever table holds the amounts is aliased NOM10008, so the joins, column lists
            // and filters below work unchanged. Finiquito and Reingreso read NOM10044 by document;
            // other types read NOM10007, or NOM10008 in the current period, by period and
            // employee.
            if (tipoDocumento == Definitions.Definitions.TiposDocumentos.Finiquito || tipoDocumento == Definitions.Definitions.TiposDocumentos.Reingreso){
                tablaMontos = "NOM10044";
                joinConcepto = " JOIN " + tablaMontos + " as NOM10008 ON NOM10008.iddocumento = NOM10043.iddocumento ";   
            } else {
                tablaMontos = "NOM10007";
                if (esPeriodoVigente) tablaMontos = "NOM10008";
                joinConcepto = " JOIN " + tablaMontos + " as NOM10008 ON NOM10008.idperiodo = NOM10043.idperiodo AND NOM10008.idempleado = NOM10043.idempleado ";
                // With no receipt in the current period there is no NOM10043 row to start from, so
                // the query reads the amounts table directly, filtered by period and employee.
                if(idDocumento == "" && esPeriodoVigente){
                    tabla = " FROM " + tablaMontos + " as NOM10008 ";
                    joinConcepto = ""; 
                    condicion = " WHERE NOM10008.idperiodo = '" + idPeriodoSeleccionado + "' AND NOM10008.idempleado = '" + idEmpleado + "' ";
                }
            } 

            tablaConDeta = tabla + joinConcepto + joinPeriodo;

            // Only perception-side fields are taken, and the P after the dot is dropped:
            // "NOM10008.PValor as T_08PValor" becomes "NOM10008.Valor as T_08PValor", a real
            // column whose alias still marks the side.
            tablaMontos = string.Join(",", getCamposTabla("NOM10008").Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_08P"))).Replace(".P", ".");
            if (tablaMontos != "") filtroPercepciones = filtroPercepciones + " , " + tablaMontos;

            tablaMontos = string.Join(",", getCamposTabla("NOM10004").Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_04P"))).Replace(".P", ".");
            if (tablaMontos != "") filtroPercepciones = filtroPercepciones + " , " + tablaMontos;

            tablaMontos = string.Join(",", getCamposTabla("NOM10017").Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_17P"))).Replace(".P", ".");
            // The NOM10017 and nom10040 joins are added only when fields of those tables are
            // requested, and separately for each side.
            if (tablaMontos != "") {
                filtroPercepciones = filtroPercepciones + " , " + tablaMontos;
                tablaConDeta += joinIncidencias;
            }

            tablaMontos = string.Join(",", getCamposTabla("NOM10040").Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_40P"))).Replace(".P", ".");
            if (tablaMontos != "") {
                filtroPercepciones = filtroPercepciones + " , " + tablaMontos;
                tablaConDeta += joinPrestamos;
            }

            filtroPercepciones = filtroPercepciones + tablaConDeta + condicion + " AND NOM10004.tipoconcepto = 'P' ";

            //Deducciones
            tablaConDeta = tabla + joinConcepto + joinPeriodo;

            // The deduction side restarts from the base joins, so optional joins added for
            // perceptions do not carry over, and it uses the D marker the same way.
            tablaMontos = string.Join(",", getCamposTabla("NOM10008").Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_08D"))).Replace(".D", ".");
            if (tablaMontos != "") querySelect = querySelect + " , " + tablaMontos;

            tablaMontos = string.Join(",", getCamposTabla("NOM10004").Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_04D"))).Replace(".D", ".");
            if (tablaMontos != "") querySelect = querySelect + " , " + tablaMontos;

            tablaMontos = string.Join(",", getCamposTabla("NOM10017").Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_17D"))).Replace(".D", ".");
            if (tablaMontos != "") {
                querySelect = querySelect + " , " + tablaMontos;
                tablaConDeta += joinIncidencias;
            }

            tablaMontos = string.Join(",", getCamposTabla("NOM10040").Split(tDeta, StringSplitOptions.RemoveEmptyEntries).Where(s => s.Contains("T_40D"))).Replace(".D", ".");
            if (tablaMontos != "") {
                querySelect = querySelect + " , " + tablaMontos;
                tablaConDeta += joinPrestamos;
            }

            querySelect = querySelect + tablaConDeta + condicion + " AND NOM10004.tipoconcepto = 'D' ";

            // The zero filter goes on both sides, so a concept with importetotal 0 never takes a
            // rank and shifts the pairing.
            if (!imprimirConceptosTotalCero) {
                filtroPercepciones += " AND NOM10008.importetotal <> 0 ";
                querySelect += " AND NOM10008.importetotal <> 0 ";
            }

            camposCompuestos = " SELECT ISNULL(P.NOM04numeroconcepto, 99999) as PNumConcepto, ISNULL(D.NOM04numeroconcepto, 99999) as DNumConcepto, P.*, D.*  FROM (" + filtroPercepciones + ") as P  FULL OUTER JOIN  (" + querySelect + ") as D  ON D.fila = P.fila  ORDER BY PNumConcepto, DNumConcepto ";

            // The compound replacements run on the finished text, so they also rewrite the columns
            // inside both subqueries.
            return procesaCamposCompuestosDetalle(camposCompuestos);
        }

        /// <summary>
        /// Each replacement swaps a configured column for an SQL expression. RFC and Curpi
        /// concatenate the date in style 12 (yymmdd), and FechaBaja or FechaReingreso equal to
        /// '18991230' become NULL because the CASE has no ELSE. String.Replace is case-sensitive,
        /// so "NOM10001.rfc" in lowercase is left untouched.
        /// </summary>
        protected string procesaCamposCompuestosMaestro(string aCampos) {
            aCampos = aCampos.Replace("NOM10000.Rfc", "NOM10000.rfc + CONVERT(VARCHAR(6),NOM10000.fechaconstitucion,12) + NOM10000.homoclave");
            aCampos = aCampos.Replace("NOM10001.Rfc", "NOM10001.rfc + CONVERT(VARCHAR(6),NOM10001.fechanacimiento,12) + NOM10001.homoclave");
            aCampos = aCampos.Replace("NOM10001.Curpi", "NOM10001.curpi + CONVERT(VARCHAR(6),NOM10001.fechanacimiento,12) + NOM10001.curpf");
            aCampos = aCampos.Replace("NOM10034.FechaBaja", "CASE WHEN NOM10034.FechaBaja <> '18991230' then NOM10034.FechaBaja end");
            aCampos = aCampos.Replace("NOM10034.FechaReingreso", "CASE WHEN NOM10034.FechaReingreso <> '18991230' then NOM10034.FechaReingreso end");
            return aCampos;
        }

        /// <summary>
        /// Valor becomes NULL unless it is positive. For Saldo, montolimite 1000 and montoacumulado
        /// 400 give 600; in the current period an importetotal of 100 is also subtracted, giving
        /// 500; a zero result becomes NULL.
        /// </summary>
        protected string procesaCamposCompuestosDetalle(string aCampos) {
            aCampos = aCampos.Replace("NOM10008.Valor", "CASE WHEN NOM10008.Valor > 0 THEN NOM10008.Valor END");
            string montoTotalConcepto = "";
            if (esPeriodoVigente) montoTotalConcepto = " - NOM10008.importetotal ";
            aCampos = aCampos.Replace("NOM10017.Saldo", "CASE WHEN (NOM10017.montolimite - NOM10017.montoacumulado " + montoTotalConcepto + ") <> 0 THEN NOM10017.montolimite - NOM10017.montoacumulado " + montoTotalConcepto + " END");
            return aCampos;
        }

        /// <summary>
        /// No name the first step inserts is matched by the second, so the two steps do not
        /// interfere.
        /// </summary>
        protected string procesaFunciones(string aFunciones) {
            aFunciones = funcionMovtosPDO(aFunciones);
            aFunciones = funcionMovtosDyH(aFunciones);
            return aFunciones;
        }

        /// <summary>
        /// Sums importetotal over concepts with especie = 0, choosing the amount table and filter
        /// the same way as dameQryDetalle, with 'P', 'D' or 'N' selecting the total.
        /// f_ESNETOREPORTADO returns the 'N' row's importetotalreportado instead of a sum. With no
        /// matching rows SUM gives NULL, since there is no ISNULL here.
        /// </summary>
        protected string funcionMovtosPDO(string aFunciones) {
            string queryMovtosPDO;
            string querySelectMovtosPDO = " SELECT SUM(NOM10008.importetotal) ";
            string joinPeriodo = " JOIN NOM10004 ON NOM10004.idconcepto = NOM10008.idconcepto ";
            string tablaMontos, filtroPeriodos;
            if (tipoDocumento == Definitions.Definitions.TiposDocumentos.Finiquito || tipoDocumento == Definitions.Definitions.TiposDocumentos.Reingreso){
                tablaMontos = "NOM10044";
                filtroPeriodos = " WHERE NOM10008.iddocumento = '" + idDocumento + "' ";
            } else {
                tablaMontos = "NOM10007";
                filtroPeriodos = " WHERE NOM10008.idperiodo = '" + idPeriodoSeleccionado + "' AND NOM10008.idempleado = '" + idEmpleado + "' ";
                if (esPeriodoVigente) tablaMontos = "NOM10008";
            }
             
            tablaMontos = " FROM " + tablaMontos + " as NOM10008";
            
            filtroPeriodos += " AND NOM10004.especie = 0 ";

            queryMovtosPDO = querySelectMovtosPDO + tablaMontos + joinPeriodo + filtroPeriodos;
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_TOTALPERCEPCIONES", " (" + queryMovtosPDO + " AND NOM10004.tipoconcepto = 'P') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_TOTALDEDUCCIONES", " (" + queryMovtosPDO + " AND NOM10004.tipoconcepto = 'D') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_NETO", " (" + queryMovtosPDO + " AND NOM10004.tipoconcepto = 'N') ");

            querySelectMovtosPDO = " SELECT NOM10008.importetotalreportado ";
            queryMovtosPDO = querySelectMovtosPDO + tablaMontos + joinPeriodo + filtroPeriodos;
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_ESNETOREPORTADO", " (" + queryMovtosPDO + " AND NOM10004.tipoconcepto = 'N') ");
            return aFunciones;
        }

        /// <summary>
        /// Incidence totals come from NOM10009, or NOM10010 in the current period, for the employee
        /// between fechaInicioPago and fechaFinPago, selected by mnemonic through NOM10022.
        /// </summary>
        protected string funcionMovtosDyH(string aFunciones) {
            string tablaHD = "NOM10009";
            string queryMovtosHD = " SELECT ISNULL(SUM(NOM10010.valor),0) ";
            // Sums with the fraction carrying 1 per 0.60. For 1.40 and 2.30: integers 1 + 2 = 3,
            // fractions 0.70, floor(0.70 / 0.6) = 1, remainder 0.10, so 4.10. HE1–HE5 and RET use
            // this; the others use the plain sum. Both give 0 through ISNULL when nothing matches.
            string querySelectHD = " SELECT ISNULL(Sum(Floor(NOM10010.valor)) + floor((Sum(Cast(NOM10010.valor as decimal(38,19))%1))/0.6) + (Sum(Cast(NOM10010.valor as decimal(38,19))%1))%0.6,0) ";
            if (esPeriodoVigente) tablaHD = "NOM10010";
            // The bounds are the yyyymmdd text set by estableceParametrosBusqueda; null bounds
            // become empty literals in the BETWEEN.
            string filtroTableHD = " FROM " + tablaHD + " as NOM10010  JOIN NOM10022 on NOM10022.idtipoincidencia = NOM10010.idtipoincidencia  WHERE  NOM10010.idempleado = '" + idEmpleado + "' AND NOM10010.fecha BETWEEN '" + fechaInicioPago + "' AND '" + fechaFinPago + "' ";
            
            // A plain expression, shift hours times cdiastrabajados, that works only inside
            // dameQryMaestro, where NOM10032 and NOM10034 are joined.
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_TOTALHORASTRABAJADAS", "(NOM10032.numerohoras * NOM10034.cdiastrabajados)");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_HE1", " (" + querySelectHD + filtroTableHD + " AND NOM10022.mnemonico = 'HE1') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_HE2", " (" + querySelectHD + filtroTableHD + " AND NOM10022.mnemonico = 'HE2') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_HE3", " (" + querySelectHD + filtroTableHD + " AND NOM10022.mnemonico = 'HE3') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_HE4", " (" + querySelectHD + filtroTableHD + " AND NOM10022.mnemonico = 'HE4') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_HE5", " (" + querySelectHD + filtroTableHD + " AND NOM10022.mnemonico = 'HE5') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_PCS", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'PCS') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_PSS", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'PSS') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_ATRB", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'ATRB') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_ATRY", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'ATRY') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_ENFG", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'ENFG') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_INC", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'INC') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_MAT", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'MAT') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_FINJ", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'FINJ') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_CAST", " (" + queryMovtosHD + filtroTableHD + " AND NOM10022.mnemonico = 'CAST') ");
            aFunciones = aFunciones.Replace("NOMFUNCIONES.f_RET", " (" + querySelectHD + filtroTableHD + " AND NOM10022.mnemonico = 'RET') ");
            return aFunciones;
        }

        /// <summary>
        /// Entries must match the list or CAMPOSESPECIALESQUERY exactly, alias included. Special
        /// entries are replaced by the QUERYSESPECIALES entry at the same index, listed ones stay
        /// on NOM10001, and any other is moved to NOM10034. "NOM10001.Sexo as T_01Sexo" stays,
        /// while "NOM10001.Sexo as T_01sexo" moves.
        /// </summary>
        protected string getCamposEmpleado() {
            string[] aCamposEmpleado = { "NOM10001.CodigoEmpleado as T_01CodigoEmpleado", "NOM10001.NombreLargo as T_01NombreLargo", "NOM10001.Nombre as T_01Nombre" , "NOM10001.ApellidoPaterno as T_01ApellidoPaterno", "NOM10001.ApellidoMaterno as T_01ApellidoMaterno", "NOM10001.LugarNacimiento as T_01LugarNacimiento", "NOM10001.Sexo as T_01Sexo", "NOM10001.Curpi as T_01Curpi", "NOM10001.Rfc as T_01Rfc", "NOM10001.FechaNacimiento as T_01FechaNacimiento", "NOM10001.NumeroSeguroSocial as T_01NumeroSeguroSocial", "NOM10001.CorreoElectronico as T_01CorreoElectronico" ,"NOM10001.TipoRegimen as T_01TipoRegimen" }; 
            string[] separadores = { "," };
            string[] arregloCamposEmpleado = getCamposTabla("NOM10001").Split(separadores, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arregloCamposEmpleado.Length; i++) {
                if (Array.IndexOf(aCamposEmpleado, arregloCamposEmpleado[i]) == -1 && Array.IndexOf(Definitions.Definitions.CAMPOSESPECIALESQUERY, arregloCamposEmpleado[i]) == -1) {
                    arregloCamposEmpleado[i] = arregloCamposEmpleado[i].Replace("NOM10001", "NOM10034");
                } else if (Array.IndexOf(Definitions.Definitions.CAMPOSESPECIALESQUERY, arregloCamposEmpleado[i]) != -1) {
                    arregloCamposEmpleado[i] = Definitions.Definitions.QUERYSESPECIALES[Array.IndexOf(Definitions.Definitions.CAMPOSESPECIALESQUERY, arregloCamposEmpleado[i])];
                }
            }
            return string.Join(",", arregloCamposEmpleado);
        }

        /// <summary>
        /// Accepts only exact yyyyMMdd text in the invariant culture; null, spaces or any other
        /// form throw inside ParseExact and come back as false.
        /// </summary>
        private bool esFecha(string aFecha) {
            try {
                DateTime.ParseExact(aFecha, "yyyyMMdd", CultureInfo.InvariantCulture);
                return true;
            } catch(Exception) {
                return false;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted literal: a'b becomes
        /// a''b. Null passes through and turns into an empty literal when concatenated.
        /// </summary>
        private string escapaSql(string aValor) {
            return aValor == null ? aValor : aValor.Replace("'", "''");
        }
	}
}
