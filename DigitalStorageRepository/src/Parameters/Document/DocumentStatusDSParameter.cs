/*
 * Parameter holder pairing a document Guid with an ObSession object for document status calls.
 */
using SaciEntities.Sessions.Etc;
using System;

namespace DigitalStorageRepository.Parameters.Document
{
    public class DocumentStatusDSParameter
    {
        #region Properties

        private Guid _guidDoc;

        public Guid GuidDoc
        {
            get { return _guidDoc; }
            set { _guidDoc = value; }
        }

        private ObSession _session;

        public ObSession Session
        {
            get { return _session; }
            set { _session = value; }
        }
        #endregion      

        #region Constructors

        /// <summary>
        /// The Guid starts as Guid.Empty and Session as a new ObSession, so Session is non-null by
        /// default.
        /// </summary>
        public DocumentStatusDSParameter()
        {
            _guidDoc = Guid.Empty;
            _session = new ObSession();
        }
        #endregion
    }
}
