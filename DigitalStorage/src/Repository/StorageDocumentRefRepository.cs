using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DigitalStorageRepository.Index;
using DigitalStorageRepository.Parameters.Document;
using DigitalStorageRepository.Parameters.Index;
using DSLCommon;
using StorageBaseEntities;
using DocumentRef = StorageBaseEntities.DocumentRef;

namespace DigitalStorage.Repository
{
    /// <summary>
    /// Referencias entre los documentos de una empresa: un documento guarda las suyas en su MetadataApp, un elemento
    /// DocumentRef (Guid del documento al que hace referencia, Comment) por cada una
    /// </summary>
    public class StorageDocumentRefRepository : IndexDocumentAssociatedRepository
    {
        private readonly string _guidDSL;

        public StorageDocumentRefRepository(string guidDSL)
        {
            _guidDSL = guidDSL;
        }

        public override DocumentRef GetResult<TParameter>(TParameter parametros)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Los documentos que hacen referencia a DocumentRefParameter.GuidDocumento, con el comentario de su referencia
        /// </summary>
        public override IEnumerable<DocumentRef> GetResults<TParameter>(TParameter parametros)
        {
            string guidDocument = ((DocumentRefParameter)(object)parametros).GuidDocumento;
            QueryViewerRows rows = new StorageRowsRepository().GetResult(new SearchDocumentParameter { IndexName = _guidDSL, Keyword = "guidReference:" + guidDocument });
            return new StorageMetadataRepository(_guidDSL).GetResults(rows.rows)
                .SelectMany(d => References(d).Where(r => string.Equals(r.Guid, guidDocument, StringComparison.OrdinalIgnoreCase))
                    .Select(r => new DocumentRef { Guid = d.GuidDocument, Comment = r.Comment }))
                .ToList();
        }

        /// <summary>
        /// Las referencias que guarda un documento
        /// </summary>
        public static IEnumerable<DocumentRef> References(Metadata document)
        {
            return (document.MetadataApp?.Any ?? new XmlElement[0]).Where(e => e.Name == "DocumentRef")
                .Select(e => Serializer.DeserializeObject<DocumentRef>(e.OuterXml));
        }
    }
}
