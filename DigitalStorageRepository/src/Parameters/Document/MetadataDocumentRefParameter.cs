using System;

namespace DigitalStorageRepository.Parameters.Document
{
    public class MetadataDocumentRefParameter
    {
        /// <summary>
        /// Guid del documento que se quiere buscar la metadata.
        /// </summary>
        public String GuidDocumento { get; set; }
    }
}
