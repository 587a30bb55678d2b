/*
 * Turns a document selection into the argument strings the report reader expects, then opens the
 * reader's mass-print panel. Input comes from the form's text boxes, from one '~'-joined string,
 * or from an array of ','-joined strings that Viewer_Exec merges into one '~'-joined string.
 * resolveArgs splits that string by position into the shared fields, with repeated values kept as
 * parallel '|'-separated arrays, and sets tipo to the group it filled. parserArgs rebuilds the
 * first item's argument string for the reader's constructor, and InitMasive receives all the
 * arrays. limpiarVariables must run before resolveArgs so that unmatched input leaves nulls rather
 * than values from an earlier run.
 */
using System;
using System.Windows.Forms;
using ReportingCloud.Viewer;

namespace ReportFromViewer
{
    public partial class BrowserWindow : Form
    {
        /// <summary>
        /// Names the argument group that resolveArgs last filled; parserArgs and InitMasive both
        /// read it, and limpiarVariables does not reset it.
        /// </summary>
        private TypeArgs tipo;
        /// <summary>
        /// The array fields are used in parallel by index. Entry i of SerieDoc pairs with entry i
        /// of FolioDoc, and entry i of Empleado pairs with entry i of FechaInicial and FechaFinal.
        /// </summary>
        private string[] GuidDoc;
        private String DocModelo;
        private string[] SerieDoc;
        private string[] FolioDoc;
        private String Ejercicio;
        private String TipoPeriodo;
        private String Periodo;
        private string[] Empleado;
        private string[] FechaInicial;
        private string[] FechaFinal;

        private const char DELIMITADOR = '|';

        public BrowserWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the argument string for item contador of the current group, reading scalars as
        /// they are and arrays at that index. For example, GuidDoc {"a","b"} with contador 1 gives
        /// "GUIDDOCUMENTO=b". An index past the array's end throws. When tipo matches no case, the
        /// result is an empty string.
        /// </summary>
        private string parserArgs(int contador)
        {
            switch (tipo)
            {
                case TypeArgs.GUIDDOCUMENTO:
                    return "GUIDDOCUMENTO=" + GuidDoc[contador];
                case TypeArgs.DOCUMENTO:
                    return "Documento Modelo=" + DocModelo + ","
                          + "Serie del documento=" + SerieDoc[contador] + ","
                          + "Folio del documento=" + FolioDoc[contador];
                case TypeArgs.NOMINA:
                    return "Ejercicio=" + Ejercicio + ","
                          + "Tipo Periodo=" + TipoPeriodo + ","
                          + "Periodo=" + Periodo + ","
                          + "Código empleado=" + Empleado[contador] + ","
                         + "Fecha inicio de pago [aaaammdd]=" + FechaInicial[contador] + ","
                    + "Fecha final de pago [aaaammdd]=" + FechaFinal[contador];
                default:
                    return "";
            }
        }

        /// <summary>
        /// Packs a payroll item into the document triple. Periodo becomes the model. The serie is
        /// the quoted concatenation of Ejercicio, FechaInicial[i], FechaFinal[i] and TipoPeriodo,
        /// so "E", "I", "F" and "T" give "EIFT". The employee code is quoted as the folio.
        /// </summary>
        private string parserNominas(int contador)
        {
            return "Documento Modelo=" + Periodo + "," +
                "Serie del documento=" + @"""" + Ejercicio + FechaInicial[contador] + FechaFinal[contador] +
               TipoPeriodo + @""",Folio del documento=" + @"""" + Empleado[contador] + @"""";
        }

        /// <summary>
        /// Gives the same model, serie and folio triple as the DOCUMENTO case of parserArgs,
        /// without switching on tipo.
        /// </summary>
        private string parserComercial(int contador)
        {
            return "Documento Modelo=" + DocModelo + "," + "Serie del documento=" + SerieDoc[contador] + ",Folio del documento=" + FolioDoc[contador];
        }


        /// <summary>
        /// Splits on both '=' and '~', so keys and values alternate. Only the odd indices, which
        /// hold the values, are read. Key names are never checked, which means "ejercicio" and
        /// "Ejercicio" are treated the same way.
        /// </summary>
        private void resolveArgs(string reportingArgs)
        {
            var delimitadoresA = new string[] { "=", "~" };
            var atributos = reportingArgs.Split(delimitadoresA, StringSplitOptions.None);
            // The part count alone picks the group: 2 parts is one key, 6 parts is three keys, and
            // 12 parts is six keys. Any other count matches no case, so the fields and tipo keep
            // their current values.
            switch (atributos.Length)
            {
                case 2:
                    GuidDoc = atributos[1].Split(DELIMITADOR);
                    tipo = TypeArgs.GUIDDOCUMENTO;
                    break;
                case 6:
                    DocModelo = atributos[1];
                    SerieDoc = atributos[3].Split(DELIMITADOR);
                    FolioDoc = atributos[5].Split(DELIMITADOR);
                    tipo = TypeArgs.DOCUMENTO;
                    break;
                case 12:
                    Ejercicio = atributos[1];
                    TipoPeriodo = atributos[3];
                    Periodo = atributos[5];
                    Empleado = atributos[7].Split(DELIMITADOR);
                    FechaInicial = atributos[9].Split(DELIMITADOR);
                    FechaFinal = atributos[11].Split(DELIMITADOR);
                    tipo = TypeArgs.NOMINA;
                    break;
            }
        }




        /// <summary>
        /// Merges several single-item argument strings into the one '~'-joined string that the
        /// string overload parses. For example, "GUIDDOCUMENTO=x" and "GUIDDOCUMENTO=y" become
        /// "GUIDDOCUMENTO=x|y".
        /// </summary>
        public void Viewer_Exec(bool mono, string[] reportingArgs, string reportingRDLName, string reportingRDLMode,
            string reportingRDLPrev, string reportingRDLCopia, string reportingRDLCancel, String ReportingRDLUser,
            String ReportingRDLPsw, String ReportingRDLEmpresa, String ReportingRDLOut, string ReportingRDLSession, String ReportingRDLValueZero)
        {
            string args_guid = string.Empty,
            args_doc = string.Empty,
            args_doc_serie = string.Empty,
            args_doc_folio = string.Empty,
            args_nom_ejercicio = string.Empty,
            args_nom_tipoperiodo = string.Empty,
            args_nom_periodo = string.Empty,
            args_nom_empleado = string.Empty,
            args_nom_fecha_inicial = string.Empty,
            args_nom_fecha_final = string.Empty;


            string[] delimitadoresA = new string[] { "=", "," };
            TypeArgs tipo = TypeArgs.GUIDDOCUMENTO;
            string argumentosPreparados;
            foreach (string parseando in reportingArgs)
            {
                // Each element is split on '=' and ','. A value that contains a comma changes the
                // part count, and then the element matches no case and is skipped.
                var atributos = parseando.Split(delimitadoresA, StringSplitOptions.None);
                switch (atributos.Length)
                {
                    case 2:
                        // The first value gets the key prefix, and each later value is appended
                        // after DELIMITADOR. This yields one key followed by a '|'-separated list.
                        args_guid += (args_guid == "" ? "GUIDDOCUMENTO=" : DELIMITADOR.ToString()) + atributos[1];
                        tipo = TypeArgs.GUIDDOCUMENTO;
                        break;
                    case 6:
                        // The model, ejercicio, tipoperiodo and periodo are overwritten on each
                        // element rather than accumulated, so the last element's values are the
                        // ones kept.
                        args_doc = "Documento Modelo=" + atributos[1];
                        args_doc_serie += (args_doc_serie == "" ? "Serie del documento=" : DELIMITADOR.ToString()) + atributos[3];
                        args_doc_folio += (args_doc_folio == "" ? "Folio del documento=" : DELIMITADOR.ToString()) + atributos[5];
                        tipo = TypeArgs.DOCUMENTO;
                        break;
                    case 12:
                        args_nom_ejercicio = "ejercicio=" + atributos[1];
                        args_nom_tipoperiodo = "tipoperiodo=" + atributos[3];
                        args_nom_periodo = "periodo=" + atributos[5];
                        args_nom_empleado += (args_nom_empleado == "" ? "empleado=" : DELIMITADOR.ToString()) + atributos[7];
                        args_nom_fecha_inicial += (args_nom_fecha_inicial == "" ? "fechainicial=" : DELIMITADOR.ToString()) + atributos[9];
                        args_nom_fecha_final += (args_nom_fecha_final == "" ? "fechafinal=" : DELIMITADOR.ToString()) + atributos[11];
                        tipo = TypeArgs.NOMINA;
                        break;
                }
            }

            // This local tipo holds the group of the last matching element. If no element matched,
            // the default branch returns args_guid, which is then an empty string.
            switch (tipo)
            {
                case TypeArgs.NOMINA:
                    argumentosPreparados = args_nom_ejercicio + "~" + args_nom_tipoperiodo + "~" + args_nom_periodo + "~" + args_nom_empleado + "~"
                        + args_nom_fecha_inicial + "~" + args_nom_fecha_final;
                    break;
                case TypeArgs.DOCUMENTO:
                    argumentosPreparados = args_doc + "~" + args_doc_serie + "~" + args_doc_folio;
                    break;
                default:
                    argumentosPreparados = args_guid;
                    break;
            }

            Viewer_Exec(mono, argumentosPreparados, reportingRDLName, reportingRDLMode,
            reportingRDLPrev, reportingRDLCopia, reportingRDLCancel, ReportingRDLUser,
            ReportingRDLPsw, ReportingRDLEmpresa, ReportingRDLOut, ReportingRDLSession, ReportingRDLValueZero);

        }



        /// <summary>
        /// Clears the fields, parses the '~'-joined string, and opens the reader for the whole
        /// batch. It then blocks in Application.Run until the reader closes.
        /// </summary>
        public void Viewer_Exec(bool mono, string reportingArgs, string reportingRDLName, string reportingRDLMode,
            string reportingRDLPrev, string reportingRDLCopia, string reportingRDLCancel, String ReportingRDLUser,
            String ReportingRDLPsw, String ReportingRDLEmpresa, String ReportingRDLOut, string ReportingRDLSession, String ReportingRDLValueZero)
        {
            limpiarVariables();
            resolveArgs(reportingArgs);
            // The constructor receives only the first item's argument string, from parserArgs(0).
            // The full arrays are handed over later through InitMasive.
            ReportingCloud.Reader.Reader reader = new ReportingCloud.Reader.Reader(mono, parserArgs(0), reportingRDLName, reportingRDLMode, reportingRDLPrev,
                                                                      reportingRDLCopia, reportingRDLCancel, ReportingRDLUser, ReportingRDLPsw, ReportingRDLEmpresa, ReportingRDLOut, ReportingRDLSession, "1");
            // Keeps the reader invisible while InitMasive and showPnlImpresion run, so that only
            // the wait dialog is seen during that work.
            reader.Opacity = 0;

            //Lanzamos el cuadro de espera
            frmEspere espera = new frmEspere();
            espera.Show();
            // Refresh paints the wait dialog right away. The calls after it run on the same
            // thread, so no paint message would be handled until they finish.
            espera.Refresh();

            reader.InitMasive(tipo, GuidDoc, DocModelo, SerieDoc, FolioDoc, Ejercicio, TipoPeriodo, Periodo, Empleado, FechaInicial, FechaFinal);
            reader.showPnlImpresion();

            //Cerramos el cuadro de espera
            espera.Close();

            //Mostramos el BR
            reader.Opacity = 100;
            // Starts a message loop with the reader as its main form. Without this loop, nothing
            // would process the reader's events.
            Application.Run(reader);
        }

        ///Función para limpiar las variables
        private void limpiarVariables()
        {
            // Nulls every argument field so that input resolveArgs cannot match leaves nulls
            // rather than values from an earlier click or call. tipo is not cleared.
            GuidDoc = SerieDoc = FolioDoc = Empleado = FechaInicial = FechaFinal = null;

            Ejercicio = DocModelo = TipoPeriodo = Periodo = null;
        }

        /// <summary>
        /// Evento del click de un botón para llamar al visor de reportes
        /// Obtiene los parametros de configuración de los campos del formulario
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Viewer_Click(object sender, EventArgs e)
        {
            string args = string.Empty;

            //Si hacemos click varias veces nos están apilando los argumentos en la variable global
            //Se recomienda inicializar
            limpiarVariables();

            //Preparamos la cadena de argumentos
            if (!string.IsNullOrEmpty(txtguiddocumento.Text))   // Referente al  GUID del documento
            {
                // A GUID takes priority over the model fields, and the model fields take priority
                // over the payroll fields. Only one group is sent per click.
                args = "GUIDDOCUMENTO=" + txtguiddocumento.Text;
            }
            else if (!string.IsNullOrEmpty(txtDocumentoModelo.Text))  // Referente al modelo, serie, folio 
            {
                args = "Documento Modelo=" + txtDocumentoModelo.Text + "~"
                          + "Serie del documento=" + txtSerieDocumento.Text + "~"
                          + "Folio del documento=" + txtFolioDocumento.Text;
            }
            else   //Referente a nominas ejercicio, tipo de periodo , periodo , empleado, fecha inicial, fecha final
            {
                //Si no son estos parámetros etonces son los de nominas
                args =      "ejercicio="+ txtEjercicio.Text
                          + "~tipoperiodo=" + txtTipoPeriodo.Text 
                          + "~periodo=" + txtPeriodo.Text
                          + "~empleado=" + txtEmpleado.Text
                          + "~fechainicial=" + txtFechaInicial.Text
                          + "~fechafinal=" + txtFechaFinal.Text;
            }
            // resolveArgs expects '~' between pairs. The payroll branch builds six pairs joined by
            // '~', which splits into the 12 parts that the payroll case reads.
            resolveArgs(args);

            string rdl = txtArchivoRDL.Text;
            string mode = txtModo.Text;
            string prev = txtPrev.Text;
            string copia = txtCopia.Text;
            string cancel = txtCancel.Text;
            string user = txtUser.Text;
            string psw = txtPsw.Text;
            string empresa = txtEmpresa.Text;
            string output = txtOut.Text;
            string sesion = txtSesion.Text;
            string valueZero = txtValueZero.Text;
            // Single-user mode is on only when txtM, after trimming, equals exactly "1". An empty
            // or other value turns it off.
            bool mono = txtM.Text != string.Empty ? txtM.Text.Trim() == "1" : false;
            // Unlike Viewer_Exec, this passes the user's txtValueZero value through to the reader.
            ReportingCloud.Reader.Reader reader = new ReportingCloud.Reader.Reader(mono, parserArgs(0), rdl, mode, prev, copia, cancel, user, psw, empresa, output, sesion, valueZero);

            reader.Opacity = 0;

            //Lanzamos el cuadro de espera
            frmEspere espera = new frmEspere();
            espera.Show();
            espera.Refresh();

            reader.InitMasive(tipo, GuidDoc, DocModelo, SerieDoc, FolioDoc, Ejercicio, TipoPeriodo, Periodo, Empleado, FechaInicial, FechaFinal);

            // No Application.Run call follows here, because the click handler already runs inside
            // this form's message loop. Setting Opacity to 100 makes the reader fully opaque,
            // since WinForms caps values above 1.0.
            reader.showPnlImpresion();

            //Cerramos el cuadro de espera
            espera.Close();

            //Mostramos el BR
            reader.Opacity = 100;
        }
    }
}
