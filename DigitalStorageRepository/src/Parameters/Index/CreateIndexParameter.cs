/*
 * Parameter holder for index creation: a Guid kept as a string and a flag for creating a folder
 * structure.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class CreateIndexParameter
    {
        #region Fields

        private Boolean _createFolderStructure;
        public Boolean CreateFolderStructure
        {
            get { return _createFolderStructure; }
            set { _createFolderStructure = value; }
        }

        private String _guid;
        public String Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Only the Guid string is set; CreateFolderStructure keeps the bool default, false.
        /// </summary>
        public CreateIndexParameter()
        {
            _guid = String.Empty;
        } 
        #endregion
    }
}
