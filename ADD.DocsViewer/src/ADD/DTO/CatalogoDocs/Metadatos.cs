/*
 * Catalogue metadata of a document, handed by FrmViewer to the rendered document. The program
 * loads files from the command line, which carry none.
 */
namespace ADD.DTO.CatalogoDocs
{
    public class Metadatos
    {
    }
}
