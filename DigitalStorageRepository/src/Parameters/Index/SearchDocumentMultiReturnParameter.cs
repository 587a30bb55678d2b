/*
 * Middle of the search parameter chain: adds a sort keyword and a reverse flag to
 * SearchDocumentParameter's index name and keyword, and is the base of the paging,
 * multiple-values, ref, sort and index search parameters.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class SearchDocumentMultiReturnParameter : SearchDocumentParameter
    {
        #region Fields

        private String _sortKeyword;
        public String SortKeyword
        {
            get { return _sortKeyword; }
            set { _sortKeyword = value; }
        }

        private Boolean _sortReverse;
        public Boolean SortReverse
        {
            get { return _sortReverse; }
            set { _sortReverse = value; }
        }
        #endregion

        #region Constructor

        public SearchDocumentMultiReturnParameter()
        {
            _sortKeyword = String.Empty;
            _sortReverse = false;
        }
        #endregion
    }
}
