/*
 * Search parameter with the same three additions as SearchDocumentMultipleValuesParameter (paging,
 * sort field type and a multiple-values flag), declared as a separate class on the same base.
 */
using StorageBaseEntities;
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class SearchDocumentPagingParameter : SearchDocumentMultiReturnParameter
    {
        #region Fields

        private Paging _pagingParam;
        public Paging PagingParam
        {
            get { return _pagingParam; }
            set { _pagingParam = value; }
        }

        private SortFieldType _indexSortDataTypeParam;
        public SortFieldType IndexSortDataTypeParam
        {
            get { return _indexSortDataTypeParam; }
            set { _indexSortDataTypeParam = value; }
        }

        private Boolean _multipleValuesReturn;
        public Boolean MultipleValuesReturn
        {
            get { return _multipleValuesReturn; }
            set { _multipleValuesReturn = value; }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Creates a Paging up front, so PagingParam is non-null by default; the sort type is left
        /// at the enum's default value.
        /// </summary>
        public SearchDocumentPagingParameter()
        {
            _pagingParam = new Paging();
            _multipleValuesReturn = false;
        }
        #endregion
    }
}
