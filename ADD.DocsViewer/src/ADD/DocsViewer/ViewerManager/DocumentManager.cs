/*
 * The documents loaded by the program, in the order of its arguments, with their metadata. The
 * elements are kept by reference: Clone copies the list, not the elements, so the panes that
 * FrmViewer sets on a cloned element are the ones GetDocument returns.
 */
using System.Collections.Generic;
using System.Linq;
using ADD.DTO.CatalogoDocs;

namespace ADD.DocsViewer.ViewerManager
{
    public static class DocumentManager
    {
        private static readonly List<DocViewerElement> _documents = new List<DocViewerElement>();
        private static readonly List<Metadatos> _metadatos = new List<Metadatos>();

        public static void AddDocument(DocViewerElement element)
        {
            _documents.Add(element);
        }

        public static List<DocViewerElement> Clone()
        {
            return new List<DocViewerElement>(_documents);
        }

        public static List<Metadatos> CloneMetadatos()
        {
            return new List<Metadatos>(_metadatos);
        }

        public static DocViewerElement GetDocumentFirstDocument()
        {
            return _documents.First();
        }

        public static DocViewerElement GetDocument(string fileName)
        {
            return _documents.FirstOrDefault(d => d.FileName == fileName);
        }

        public static IEnumerable<DocViewerElement> GetDocuments()
        {
            return _documents;
        }

        public static void UpdateDocViewerElement(DocViewerElement element)
        {
            int index = _documents.FindIndex(d => d.FileName == element.FileName);
            _documents[index] = element;
        }
    }
}
