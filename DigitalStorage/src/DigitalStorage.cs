using System.Collections.Generic;
using System.Linq;
using DigitalStorage.Repository;
using DigitalStorageRepository.Parameters.Document;
using DigitalStorageRepository.Parameters.Index;
using DigitalStorageRepository.Parameters.Metadata;
using DSLCommon;
using SaciEntities.Sessions;
using SaciReferences.SessionsServices;
using StorageBaseEntities;
using DocumentRef = StorageBaseEntities.DocumentRef;

namespace DigitalStorage
{
    /// <summary>
    /// Proveedor del almacen documental sobre los repositorios de DigitalStorageRepository: un folder por empresa bajo
    /// indexLocationPath (componente DigitalStorage), con un archivo &lt;guid&gt;.xml por documento que guarda sus Metadata.
    /// </summary>
    public class DigitalStorage : IDigitalStorage
    {
        public QueryViewerRows SearchDocument(string guidDSL, string query)
        {
            return new StorageRowsRepository().GetResult(new SearchDocumentParameter { IndexName = guidDSL, Keyword = query });
        }

        public Metadata GetMetadata(string guidSession, string guidDocument)
        {
            return GetMetadataWOSession(GetGuidDSL(guidSession), guidDocument);
        }

        public Metadata GetMetadataWOSession(string guidDSL, string guidDocument)
        {
            return new StorageMetadataRepository(guidDSL).GetResult(guidDocument + ".xml");
        }

        public string GetMetadataApp(string guidSession, string guidDocument, MetadataAppType type)
        {
            return GetMetadataAppWOSession(GetGuidDSL(guidSession), guidDocument, type);
        }

        public string GetMetadataAppWOSession(string guidDSL, string guidDocument, MetadataAppType type)
        {
            return new StorageMetadataAppRepository(guidDSL).GetResult(new MetadataAppParameter { GuidDocument = guidDocument, MetadataType = type });
        }

        public List<DocumentRef> GetDocumentRefs(string guidSession, string guidDocument)
        {
            return GetDocumentRefsWOSession(GetGuidDSL(guidSession), guidDocument);
        }

        public List<DocumentRef> GetDocumentRefsWOSession(string guidDSL, string guidDocument)
        {
            return new StorageDocumentRefRepository(guidDSL).GetResults(new DocumentRefParameter { GuidDocumento = guidDocument }).ToList();
        }

        public List<string[]> GetDocumentFieldValues(string guidSession, string field, List<string> values, List<string> fields)
        {
            string guidDSL = GetGuidDSL(guidSession);
            var metadata = new StorageMetadataRepository(guidDSL);
            var result = new List<string[]>();
            foreach (string value in values)
            {
                foreach (Metadata document in metadata.GetResults(SearchDocument(guidDSL, "\"" + field + ":" + value + "\"").rows))
                {
                    result.Add(new[] { value }.Concat(fields.Select(f => StorageRowsRepository.FieldValues(document, f).FirstOrDefault())).ToArray());
                }
            }
            return result;
        }

        /// <summary>
        /// El almacen de la empresa de una sesion
        /// </summary>
        private static string GetGuidDSL(string guidSession)
        {
            return new SessionServicesClient().GetValueObSession(new Session { guid = guidSession }, "ObSession").ControlTagSaci.GuidDSL;
        }
    }
}
