using System;

namespace Examples
{
    /// <summary>
    /// 008/009: "&lt;llave&gt; &lt;campos&gt; &lt;modo&gt; &lt;empresa&gt; &lt;conexión&gt; &lt;guid&gt; [printvaluecero]" prints the XML data
    /// document of a payroll receipt or, with a key cSerieDocumento/cFolio/ciddocumentode, of a commercial invoice
    /// (modo 1: the receipt's GUID). Needs SQL Server.
    /// </summary>
    public static class Example008
    {
        public static void Run(string[] args)
        {
            Console.WriteLine(InterfazVelrilorFormatos.InterfazVelrilorFormatos.getXMLDocumentoBDD(args[0], args[1], int.Parse(args[2]), args[3], args[4], args[5],
                args.Length > 6 ? args[6] : "0"));
        }
    }
}
