/*
 * Parameter holder carrying a document Guid and a UUID, both as strings with no format check.
 */
using System;

namespace DigitalStorageRepository.Parameters.StoredProc
{
    public class DeleteDocumentCFDIParameter
    {

        #region Properties

        private string _guidDocumento;
        public string GuidDocumento
        {
            get { return _guidDocumento; }
            set { _guidDocumento = value; }
        }

        private string _uuid;
        public string UUID
        {
            get { return _uuid; }
            set { _uuid = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Both start as String.Empty, so neither reads null before assignment.
        /// </summary>
        public DeleteDocumentCFDIParameter()
        {
            _guidDocumento = String.Empty;
            _uuid = String.Empty;
        }

        #endregion
    }
}
