/*
 * Parameter holder with Index and Name strings and an IncludeDocs flag, all plain fields behind
 * unchecked properties.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class IndexInfoParameter
    {
        #region Fields

        private String _index;
        public String Index
        {
            get { return _index; }
            set { _index = value; }
        }

        private String _name;
        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        private Boolean _includeDocs;
        public Boolean IncludeDocs
        {
            get { return _includeDocs; }
            set { _includeDocs = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Strings start as String.Empty and IncludeDocs as false; the explicit false matches the
        /// bool default and only states it.
        /// </summary>
        public IndexInfoParameter()
        {
            _index = String.Empty;
            _name = String.Empty;
            _includeDocs = false;
        } 
        #endregion
    }
}
