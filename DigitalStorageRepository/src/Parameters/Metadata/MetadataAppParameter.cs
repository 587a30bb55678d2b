using DSLCommon;

namespace DigitalStorageRepository.Parameters.Metadata
{
    public class MetadataAppParameter
    {
        /// <summary>
        /// Guid del documento a consultar la metadata
        /// </summary>
        public string GuidDocument { get; set; }

        /// <summary>
        /// Tipo de metadata a consultar
        /// </summary>
        public MetadataAppType MetadataType { get; set; }

        /// <summary>
        /// Valor que sera guardado en metadata del documento
        /// </summary>
        public string Value { get; set; }
    }
}
