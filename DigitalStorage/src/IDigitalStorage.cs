using System.Collections.Generic;
using System.ServiceModel;
using DSLCommon;
using StorageBaseEntities;
using DocumentRef = StorageBaseEntities.DocumentRef;

namespace DigitalStorage
{
    /// <summary>
    /// Almacen documental de las empresas: busquedas, metadatos, metadatos de aplicacion y referencias de sus documentos.
    /// Las operaciones WOSession y SearchDocument reciben el guid del almacen de la empresa (GuidDSL); las otras, el de
    /// una sesion, cuya empresa da el servicio de sesiones.
    /// </summary>
    [ServiceContract]
    public interface IDigitalStorage
    {
        /// <summary>
        /// Los archivos de los documentos que cumplen todos los terminos campo:valor de la consulta
        /// </summary>
        [OperationContract]
        QueryViewerRows SearchDocument(string guidDSL, string query);

        [OperationContract]
        Metadata GetMetadata(string guidSession, string guidDocument);

        [OperationContract]
        Metadata GetMetadataWOSession(string guidDSL, string guidDocument);

        [OperationContract]
        string GetMetadataApp(string guidSession, string guidDocument, MetadataAppType type);

        [OperationContract]
        string GetMetadataAppWOSession(string guidDSL, string guidDocument, MetadataAppType type);

        /// <summary>
        /// Los documentos que hacen referencia al documento, con el comentario de su referencia
        /// </summary>
        [OperationContract]
        List<DocumentRef> GetDocumentRefs(string guidSession, string guidDocument);

        [OperationContract]
        List<DocumentRef> GetDocumentRefsWOSession(string guidDSL, string guidDocument);

        /// <summary>
        /// Por cada valor, los documentos cuyo campo lo tiene: el valor y el de cada uno de los campos pedidos
        /// </summary>
        [OperationContract]
        List<string[]> GetDocumentFieldValues(string guidSession, string field, List<string> values, List<string> fields);
    }
}
