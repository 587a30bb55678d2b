using System.ServiceModel;
using DSLCommon;
using StorageBaseEntities;

namespace SaciReferences.DigitalStorageServices
{
    /// <summary>
    /// Proxy del servicio del almacen documental (DigitalStorage.IDigitalStorage)
    /// </summary>
    [ServiceContract]
    public interface IDigitalStorage
    {
        [OperationContract]
        QueryViewerRows SearchDocument(string guidDSL, string query);

        [OperationContract]
        string GetMetadataApp(string guidSession, string guidDocument, MetadataAppType type);
    }

    public class DigitalStorageClient : ClientBase<IDigitalStorage>, IDigitalStorage
    {
        public QueryViewerRows SearchDocument(string guidDSL, string query)
        {
            return Channel.SearchDocument(guidDSL, query);
        }

        public string GetMetadataApp(string guidSession, string guidDocument, MetadataAppType type)
        {
            return Channel.GetMetadataApp(guidSession, guidDocument, type);
        }
    }
}
