/*
 * Writes a one-page PDF holding an image (the rendered document pane), the page the size of the
 * image.
 */
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace ManagePdf
{
    public class SaveDocument
    {
        public void SavePdfFromImg(string pdfPath, string imagePath)
        {
            using (PdfDocument documento = new PdfDocument())
            using (XImage imagen = XImage.FromFile(imagePath))
            {
                PdfPage pagina = documento.AddPage();
                pagina.Width = XUnit.FromPoint(imagen.PointWidth);
                pagina.Height = XUnit.FromPoint(imagen.PointHeight);
                using (XGraphics grafico = XGraphics.FromPdfPage(pagina))
                {
                    grafico.DrawImage(imagen, 0, 0, imagen.PointWidth, imagen.PointHeight);
                }
                documento.Save(pdfPath);
            }
        }
    }
}
