/*
 * Parameter holder for Acuse lookups, carrying an index name and a document Guid through plain
 * get/set properties.
 */
using System;

namespace DigitalStorageRepository.Parameters.Acuse
{
    public class AcuseParameter
    {
        #region Properties

        private string _indexNameParameter;

        public string IndexNameParameter
        {
            get { return _indexNameParameter; }
            set { _indexNameParameter = value; }
        }

        private Guid _guidParameter;

        public Guid GuidParameter
        {
            get { return _guidParameter; }
            set { _guidParameter = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Starts the name as String.Empty rather than null and the Guid at its default, equal to
        /// Guid.Empty.
        /// </summary>
        public AcuseParameter()
        {
            _indexNameParameter = String.Empty;
            _guidParameter = new Guid();
        }

        #endregion
    }
}
