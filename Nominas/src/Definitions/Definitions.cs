/*
 * Holds shared, fixed data for building payroll SQL queries: groups of table identifiers, two
 * parallel lists of column expressions for the same employee fields, employee status codes and a
 * document-type enum. The class keeps no behavior, so callers read these public static members
 * directly. None of the fields is readonly, and the arrays can be changed in place, so a change
 * made anywhere is seen by every later reader.
 */
namespace Nominas.Definitions {
    /// <summary>
    /// Static, so it is never instantiated and its members are reached as Definitions.Name.
    /// </summary>
    public static class Definitions {
        
        /// <summary>
        /// A single-entry group of identifiers, kept as an array like the other groups so callers
        /// can treat every group the same way.
        /// </summary>
        public static string[] LLAVESEMPRESA = new string[] { "NOM10000" };
        /// <summary>
        /// Ten identifiers, including NOM10001, the table that qualifies every column in the two
        /// field lists below; NOMFUNCIONES is the one entry without the numeric form the others
        /// share.
        /// </summary>
        public static string[] LLAVESENCABEZADO = new string[] { "NOM10001", "NOM10035", "NOM10006", "NOM10003",
            "MGW10008", "NOM10023", "NOM10002", "NOM10043", "NOM10032", "NOMFUNCIONES"};
        /// <summary>
        /// Six identifiers kept apart from the previous group; no identifier appears in more than
        /// one of the three groups.
        /// </summary>
        public static string[] LLAVESDETALLE = new string[] { "NOM10008", "MGW10010", "MGW10003",
            "NOM10004", "NOM10017", "NOM10040"};

        /// <summary>
        /// Plain select items that read each field straight from NOM10001 and rename it with a T_01
        /// prefix, so the result columns carry the same names as those from QUERYSESPECIALES. It
        /// has 33 entries in the same order as that list, so index i in either list names the same
        /// field.
        /// </summary>
        public static string[] CAMPOSESPECIALESQUERY = new string[] { "NOM10001.CampoExtra1 as T_01CampoExtra1", "NOM10001.CampoExtra2 as T_01CampoExtra2", "NOM10001.CampoExtra3 as T_01CampoExtra3", 
                                                                      "NOM10001.SueldoDiario as T_01SueldoDiario", "NOM10001.FechaSueldodiario as T_01FechaSueldodiario", "NOM10001.SueldoVariable as T_01SueldoVariable", 
                                                                      "NOM10001.FechaSueldoVariable as T_01FechaSueldoVariable", "NOM10001.SueldoIntegrado as T_01SueldoIntegrado", "NOM10001.FechaSueldoIntegrado as T_01FechaSueldoIntegrado", 
                                                                      "NOM10001.TipoContrato as T_01TipoContrato", "NOM10001.BaseCotizacionIMSS as T_01BaseCotizacionIMSS", "NOM10001.TipoEmpleado as T_01TipoEmpleado", 
                                                                      "NOM10001.BasePago as T_01BasePago", "NOM10001.FormaPago as T_01FormaPago", "NOM10001.ZonaSalario as T_01ZonaSalario", 
                                                                      "NOM10001.Telefono as T_01Telefono", "NOM10001.CodigoPostal as T_01CodigoPostal", "NOM10001.Direccion as T_01Direccion", 
                                                                      "NOM10001.Poblacion as T_01Poblacion", "NOM10001.Estado as T_01Estado", "NOM10001.CausaBaja as T_01CausaBaja", 
                                                                      "NOM10001.SueldoBaseLiquidacion as T_01SueldoBaseLiquidacion", "NOM10001.CcampoExtraNumerico1 as T_01CcampoExtraNumerico1", "NOM10001.CcampoExtraNumerico2 as T_01CcampoExtraNumerico2",
                                                                      "NOM10001.CcampoExtraNumerico3 as T_01CcampoExtraNumerico3", "NOM10001.CcampoExtraNumerico4 as T_01CcampoExtraNumerico4", "NOM10001.CcampoExtraNumerico5 as T_01CcampoExtraNumerico5",
                                                                      "NOM10001.ClabeInterbancaria as T_01ClabeInterbancaria", "NOM10001.FechaAlta as T_01FechaAlta", "NOM10001.FechaBaja as T_01FechaBaja",
                                                                      "NOM10001.FechaReingreso as T_01FechaReingreso", "NOM10001.CuentaPagoElectronico as T_01CuentaPagoElectronico", "NOM10001.SucursalPagoElectronico as T_01SucursalPagoElectronico"};

        /// <summary>
        /// The same 33 fields as CAMPOSESPECIALESQUERY, in the same order and with the same
        /// aliases, but each uses T-SQL ISNULL to take the NOM10034 value and fall back to NOM10001
        /// only when it is NULL. For example, if NOM10034.SueldoDiario is NULL and
        /// NOM10001.SueldoDiario is 350, T_01SueldoDiario is 350. Any query using this list must
        /// have NOM10034 in scope. Because the aliases match, code that reads results by column
        /// name works with either list. The trailing spaces inside some strings do not change the
        /// SQL.
        /// </summary>
        public static string[] QUERYSESPECIALES = new string[] {
                                                     "ISNULL(NOM10034.CampoExtra1, NOM10001.CampoExtra1) AS T_01CampoExtra1 ",
                                                     "ISNULL(NOM10034.CampoExtra2, NOM10001.CampoExtra2) AS T_01CampoExtra2 ",
                                                     "ISNULL(NOM10034.CampoExtra3, NOM10001.CampoExtra3) AS T_01CampoExtra3 ",
                                                     "ISNULL(NOM10034.SueldoDiario, NOM10001.SueldoDiario) as T_01SueldoDiario",
                                                     "ISNULL(NOM10034.FechaSueldodiario, NOM10001.FechaSueldodiario) as T_01FechaSueldodiario",
                                                     "ISNULL(NOM10034.SueldoVariable, NOM10001.SueldoVariable ) AS T_01SueldoVariable ",
                                                     "ISNULL(NOM10034.FechaSueldoVariable, NOM10001.fechasueldovariable ) AS T_01FechaSueldoVariable ",
                                                     "ISNULL(NOM10034.SueldoIntegrado, NOM10001.SueldoIntegrado ) AS T_01SueldoIntegrado ",
                                                     "ISNULL(NOM10034.FechaSueldoIntegrado, NOM10001.FechaSueldoIntegrado ) AS T_01FechaSueldoIntegrado ",
                                                     "ISNULL(NOM10034.TipoContrato, NOM10001.TipoContrato ) AS T_01TipoContrato ",
                                                     "ISNULL(NOM10034.BaseCotizacionIMSS, NOM10001.BaseCotizacionIMSS ) AS T_01BaseCotizacionIMSS ",
                                                     "ISNULL(NOM10034.TipoEmpleado, NOM10001.TipoEmpleado ) AS T_01TipoEmpleado ",
                                                     "ISNULL(NOM10034.BasePago, NOM10001.BasePago ) AS T_01BasePago ",
                                                     "ISNULL(NOM10034.FormaPago, NOM10001.FormaPago ) AS T_01FormaPago ",
                                                     "ISNULL(NOM10034.ZonaSalario, NOM10001.ZonaSalario ) AS T_01ZonaSalario ",
                                                     "ISNULL(NOM10034.Telefono, NOM10001.Telefono ) AS T_01Telefono ",
                                                     "ISNULL(NOM10034.CodigoPostal, NOM10001.CodigoPostal ) AS T_01CodigoPostal ",
                                                     "ISNULL(NOM10034.Direccion, NOM10001.Direccion ) AS T_01Direccion ",
                                                     "ISNULL(NOM10034.Poblacion, NOM10001.Poblacion ) AS T_01Poblacion ",
                                                     "ISNULL(NOM10034.Estado, NOM10001.Estado ) AS T_01Estado ",
                                                     "ISNULL(NOM10034.CausaBaja, NOM10001.CausaBaja ) AS T_01CausaBaja ",
                                                     "ISNULL(NOM10034.SueldoBaseLiquidacion, NOM10001.SueldoBaseLiquidacion ) AS T_01SueldoBaseLiquidacion ",
                                                     "ISNULL(NOM10034.CcampoExtraNumerico1, NOM10001.CcampoExtraNumerico1 ) AS T_01CcampoExtraNumerico1 ",
                                                     "ISNULL(NOM10034.CcampoExtraNumerico2, NOM10001.CcampoExtraNumerico2 ) AS T_01CcampoExtraNumerico2 ",
                                                     "ISNULL(NOM10034.CcampoExtraNumerico3, NOM10001.CcampoExtraNumerico3 ) AS T_01CcampoExtraNumerico3 ",
                                                     "ISNULL(NOM10034.CcampoExtraNumerico4, NOM10001.CcampoExtraNumerico4 ) AS T_01CcampoExtraNumerico4 ",
                                                     "ISNULL(NOM10034.CcampoExtraNumerico5, NOM10001.CcampoExtraNumerico5 ) AS T_01CcampoExtraNumerico5 ",
                                                     "ISNULL(NOM10034.ClabeInterbancaria, NOM10001.ClabeInterbancaria ) AS T_01ClabeInterbancaria ",
                                                     "ISNULL(NOM10034.FechaAlta, NOM10001.FechaAlta ) AS T_01FechaAlta ",
                                                     "ISNULL(NOM10034.FechaBaja, NOM10001.FechaBaja ) AS T_01FechaBaja ",
                                                     "ISNULL(NOM10034.FechaReingreso, NOM10001.FechaReingreso ) AS T_01FechaReingreso ",
                                                     "ISNULL(NOM10034.CuentaPagoElectronico, NOM10001.CuentaPagoElectronico ) AS T_01CuentaPagoElectronico ",
                                                     "ISNULL(NOM10034.SucursalPagoElectronico, NOM10001.SucursalPagoElectronico ) AS T_01SucursalPagoElectronico "  };
        /// <summary>
        /// Single-character employee status codes, kept as char constants so they can be compared
        /// with one-character values.
        /// </summary>
        public static class EstadoEmpleado
        {
            /// <summary>
            /// Code 'A', each code being a distinct letter.
            /// </summary>
            public static char ALTA = 'A';
            /// <summary>
            /// Code 'R', the same code for the same state as TiposDocumentos.Reingreso names for
            /// documents.
            /// </summary>
            public static char REINGRESO = 'R';
            /// <summary>
            /// Code 'B'.
            /// </summary>
            public static char BAJA = 'B';
        }
        /// <summary>
        /// Document kinds with implicit values 0 to 3 in declaration order. Inserting or reordering
        /// members changes those numbers for any stored or compared integer values.
        /// </summary>
        public enum TiposDocumentos {
            /// <summary>
            /// Value 0, which is also the default of an uninitialized TiposDocumentos.
            /// </summary>
            Normal,
            /// <summary>
            /// Value 1.
            /// </summary>
            Finiquito,
            /// <summary>
            /// Value 2.
            /// </summary>
            Reingreso,
            /// <summary>
            /// Value 3, the last member.
            /// </summary>
            Extraordinario
        }
    }
}
