/*
 * Parameter holder for CFDI document lookups: an index name, a document Guid and a time zone, each
 * behind an unchecked property.
 */
using System;

namespace DigitalStorageRepository.Parameters.Comprobante
{
    public class DocumentCFDIParameter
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

        /// <summary>
        /// Written with its full namespace because, with only System imported, the bare name
        /// TimeZone would bind to System.TimeZone instead.
        /// </summary>
        private SaciEntities.Sessions.Etc.TimeZone _timeZone;

        public SaciEntities.Sessions.Etc.TimeZone TimeZone
        {
            get { return _timeZone; }
            set { _timeZone = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The time zone gets a fresh instance, so TimeZone is non-null by default.
        /// </summary>
        public DocumentCFDIParameter()
        {
            _indexName = String.Empty;
            _guidDocument = Guid.Empty;
            _timeZone = new SaciEntities.Sessions.Etc.TimeZone();
        }
        #endregion
    }
}
