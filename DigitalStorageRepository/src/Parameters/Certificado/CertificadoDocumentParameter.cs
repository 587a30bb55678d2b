/*
 * Parameter holder naming an index, a document Guid and an RFC string for certificate lookups;
 * properties are plain field wrappers with no validation.
 */
using System;

namespace DigitalStorageRepository.Parameters.Certificado
{
    public class CertificadoDocumentParameter
    {
        #region Properties

        private String _indexName;
        public String IndexName
        {
            get { return _indexName; }
            set { _indexName = value; }
        }

        private Guid _guidDocument;
        public Guid GuidDocument
        {
            get { return _guidDocument; }
            set { _guidDocument = value; }
        }

        private String _rfc;
        public String Rfc
        {
            get { return _rfc; }
            set { _rfc = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Strings start as String.Empty, so readers never see null unless a caller assigns it; the
        /// Guid starts at its default value.
        /// </summary>
        public CertificadoDocumentParameter()
        {
            _indexName = String.Empty;
            _rfc = String.Empty;
            _guidDocument = new Guid();
        }
        #endregion
    }
}
