/*
 * Search parameter adding a MultipleValuesReturn flag and a Paging object to the inherited index,
 * keyword and sort settings.
 */
using StorageBaseEntities;
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class SearchDocumentRefParameter : SearchDocumentMultiReturnParameter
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
        #endregion

        #region Constructor

        /// <summary>
        /// PagingParam is not created here and reads null until a caller assigns one.
        /// </summary>
        public SearchDocumentRefParameter()
        {
            _multipleValuesReturn = false;
        }
        #endregion
    }
}
