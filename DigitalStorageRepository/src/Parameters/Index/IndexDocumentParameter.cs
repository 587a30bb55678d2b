/*
 * Parameter holder for a session Guid and a document Guid, both kept as strings and passed through
 * unchecked setters.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class IndexDocumentParameter
    {
        #region Fields

        private String _guidSession;
        public String GuidSession
        {
            get { return _guidSession; }
            set { _guidSession = value; }
        }

        private String _guidDocument;
        public String GuidDocument
        {
            get { return _guidDocument; }
            set { _guidDocument = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Both strings start empty, so an unset value reads as empty text rather than null.
        /// </summary>
        public IndexDocumentParameter()
        {
            _guidSession = String.Empty;
            _guidDocument = String.Empty;
        } 
        #endregion
    }
}
