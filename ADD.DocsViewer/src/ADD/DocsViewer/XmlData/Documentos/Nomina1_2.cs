/*
 * Holds a list of Attributes items for this document kind; the constructor creates the list empty,
 * and the Atributos property gets or replaces it.
 */
namespace ADD.DocsViewer.XmlData.Documentos
{
    using System.Collections.Generic;

    public class Nomina1_2
    {
        #region Atributos

        private List<Attributes> _attributes;
        
        #endregion 

        public Nomina1_2()
        {
            _attributes = new List<Attributes>();
        }

        public List<Attributes> Atributos
        {
            get { return _attributes; }
            set { _attributes = value; }
        }
    }
}
