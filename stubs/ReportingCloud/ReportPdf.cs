// Stand-in for the RDL report reader/renderer: the text-only PDF of what the reader was asked to
// render (the report name, then each document with its variables one a line), in the standard
// Helvetica font, so no font file is needed. It needs no window: a service can call it without a display.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ReportingCloud.Reader
{
    public static class ReportPdf
    {
        private const int LineasPorPagina = 50;

        /// <summary>
        /// Writes path; each entry of documentos is one document's "key=value,key=value" variables.
        /// </summary>
        public static void Write(string path, string rdlName, IList<string> documentos)
        {
            var lineas = new List<string> { "Reporte: " + rdlName };
            for (int i = 0; i < documentos.Count; i++)
            {
                lineas.Add("Documento " + (i + 1) + " de " + documentos.Count);
                foreach (string variable in documentos[i].Split(','))
                {
                    lineas.Add("    " + variable);
                }
            }

            // Objects 1 to 3 are the catalog, the page tree and the font; then a content stream and
            // its page for every LineasPorPagina lines.
            var objetos = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null,
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>" };
            var paginas = new StringBuilder();
            for (int inicio = 0; inicio < lineas.Count; inicio += LineasPorPagina)
            {
                var texto = new StringBuilder("BT /F1 10 Tf 14 TL 50 800 Td\n");
                for (int j = inicio; j < lineas.Count && j < inicio + LineasPorPagina; j++)
                {
                    texto.Append('(').Append(lineas[j].Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                }
                texto.Append("ET");
                objetos.Add("<< /Length " + texto.Length + " >>\nstream\n" + texto + "\nendstream");
                objetos.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents "
                    + objetos.Count + " 0 R >>");
                paginas.Append(objetos.Count).Append(" 0 R ");
            }
            objetos[1] = "<< /Type /Pages /Kids [" + paginas + "] /Count " + (objetos.Count - 3) / 2 + " >>";

            // Latin-1 writes one byte per character, so string lengths are the byte offsets.
            var pdf = new StringBuilder("%PDF-1.4\n");
            var xref = new StringBuilder("xref\n0 " + (objetos.Count + 1) + "\n0000000000 65535 f \n");
            for (int k = 0; k < objetos.Count; k++)
            {
                xref.Append(pdf.Length.ToString("D10")).Append(" 00000 n \n");
                pdf.Append(k + 1).Append(" 0 obj\n").Append(objetos[k]).Append("\nendobj\n");
            }
            int inicioXref = pdf.Length;
            pdf.Append(xref).Append("trailer\n<< /Size ").Append(objetos.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n")
                .Append(inicioXref).Append("\n%%EOF\n");
            File.WriteAllBytes(path, Encoding.GetEncoding("ISO-8859-1").GetBytes(pdf.ToString()));
        }
    }
}
