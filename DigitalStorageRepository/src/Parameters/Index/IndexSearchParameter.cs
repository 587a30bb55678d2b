/*
 * Search parameter extending the sort-aware SearchDocumentMultiReturnParameter with a
 * FieldToReturn string; base constructors run first, so all inherited strings are empty and
 * SortReverse is false.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class IndexSearchParameter : SearchDocumentMultiReturnParameter
    {
        #region Fields

        private String _fieldToReturn;
        public String FieldToReturn
        {
            get { return _fieldToReturn; }
            set { _fieldToReturn = value; }
        }

        #endregion

        #region Constructor

        public IndexSearchParameter()
        {
            _fieldToReturn = String.Empty;
        }
        #endregion
    }
}
