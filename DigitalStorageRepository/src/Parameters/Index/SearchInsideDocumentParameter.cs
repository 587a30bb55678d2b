/*
 * Parameter holder with an index path and an index name.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class SearchInsideDocumentParameter
    {
        #region Fields

        /// <summary>
        /// Backs the PathIndex property; the field and property names differ.
        /// </summary>
        private String _path;
        public String PathIndex
        {
            get { return _path; }
            set { _path = value; }
        }

        private String _indexName;
        public String IndexName
        {
            get { return _indexName; }
            set { _indexName = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Both strings start empty, not null.
        /// </summary>
        public SearchInsideDocumentParameter()
        {
            _path = String.Empty;
            _indexName = String.Empty;
        } 
        #endregion
    }
}
