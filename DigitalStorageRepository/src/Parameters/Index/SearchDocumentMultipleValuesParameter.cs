/*
 * Search parameter adding a MultipleValuesReturn flag, a Paging object and a SortFieldType to the
 * inherited index, keyword and sort settings.
 */
using StorageBaseEntities;
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class SearchDocumentMultipleValuesParameter : SearchDocumentMultiReturnParameter
    {
        #region Fields

        private Boolean _multipleValuesReturn;
        public Boolean MultipleValuesReturn
        {
            get { return _multipleValuesReturn; }
            set { _multipleValuesReturn = value; }
        }

        private Paging _paging;
        public Paging PagingParam
        {
            get { return _paging; }
            set { _paging = value; }
        }

        private SortFieldType _sort;
        public SortFieldType IndexSortDataTypeParam
        {
            get { return _sort; }
            set { _sort = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Only the flag is set; PagingParam stays null and IndexSortDataTypeParam holds the enum's
        /// default, unlike SearchDocumentPagingParameter, which allocates a Paging.
        /// </summary>
        public SearchDocumentMultipleValuesParameter()
        {
            _multipleValuesReturn = false;
        } 
        #endregion
    }
}
