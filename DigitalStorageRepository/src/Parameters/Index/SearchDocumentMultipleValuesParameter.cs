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

        private Paging _pagging;
        public Paging PagingParam
        {
            get { return _pagging; }
            set { _pagging = value; }
        }

        private SortFieldType _sort;
        public SortFieldType IndexSortDataTypeParam
        {
            get { return _sort; }
            set { _sort = value; }
        }
        #endregion

        #region Constructor

        public SearchDocumentMultipleValuesParameter()
        {
            _multipleValuesReturn = false;
        } 
        #endregion
    }
}
