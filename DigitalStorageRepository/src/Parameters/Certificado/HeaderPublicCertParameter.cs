using StorageBaseEntities;

namespace DigitalStorageRepository.Parameters.Certificado
{
    public class HeaderPublicCertParameter
    {
        #region Properties

        /// <summary>
        /// Valor usado para paginar la busqueda de los Header
        /// </summary>
        public Paging Paging { get; set; }

        /// <summary>
        /// Palabra utilizada como filtro de Pais, Certificado, Friendly Name
        /// </summary>
        public string Keyword { get; set; }
        #endregion
    }
}
