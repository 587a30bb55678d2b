/*
 * Parameter holder with one Guid string, set to String.Empty by the constructor so it never starts
 * as null.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class IndexMetadataParameter
    {
        #region Fields

        private String _guid;
        public String Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        #endregion

        #region Constructor

        public IndexMetadataParameter()
        {
            _guid = String.Empty;
        } 
        #endregion
    }
}
