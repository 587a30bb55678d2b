using System;
using DigitalStorage.Repository;
using DSLCommon;

namespace DigitalStorage.Documents
{
    /// <summary>
    /// Metadatos de un documento guardado de una empresa
    /// </summary>
    public class DocumentMetaData
    {
        private readonly Guid _guidDocument;
        private readonly string _guidDSL;

        public DocumentMetaData(Guid guidDocument, string guidDSL)
        {
            _guidDocument = guidDocument;
            _guidDSL = guidDSL;
        }

        public Metadata GetMetadata()
        {
            return GetMetadata(_guidDocument + ".xml");
        }

        /// <summary>
        /// Los metadatos de un renglon de una busqueda en el almacen de la empresa
        /// </summary>
        public Metadata GetMetadata(string row)
        {
            return new StorageMetadataRepository(_guidDSL).GetResult(row);
        }
    }
}
