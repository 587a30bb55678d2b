/*
 * Root of the search parameter chain, holding the index name and the keyword that every subclass
 * inherits.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class SearchDocumentParameter
    {
        #region Fields

        private String _indexName;
        public String IndexName
        {
            get { return _indexName; }
            set { _indexName = value; }
        }

        private String _keyword;
        public String Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }
        #endregion

        #region Constructor
        
        /// <summary>
        /// Both start as String.Empty, and this runs before any subclass constructor.
        /// </summary>
        public SearchDocumentParameter()
        {
            _indexName = String.Empty;
            _keyword = String.Empty;
        }
        #endregion
    }
}
