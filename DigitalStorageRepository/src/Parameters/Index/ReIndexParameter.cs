/*
 * Parameter holder naming an index and an index directory, both as strings with unchecked setters.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class ReIndexParameter
    {
        #region Fields

        private String _index;
        public String Index
        {
            get { return _index; }
            set { _index = value; }
        }

        private String _indexDirectory;
        public String IndexDirectory
        {
            get { return _indexDirectory; }
            set { _indexDirectory = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Both start as String.Empty, so an unset directory reads as empty text, not null.
        /// </summary>
        public ReIndexParameter()
        {
            _index = String.Empty;
            _indexDirectory = String.Empty;
        } 

        #endregion
    }
}
