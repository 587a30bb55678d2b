/*
 * Parameter holder pairing a session Guid and a document Guid, both stored as strings rather than
 * Guid values, so their format is not checked here.
 */
using System;

namespace DigitalStorageRepository.Parameters.Comprobante
{
    public class GetComprobanteParameter
    {
        #region Fields

        private String _guidSession;
        /// <summary>
        /// Guid de la session
        /// </summary>
        public String GuidSession
        {
            get { return _guidSession; }
            set { _guidSession = value; }
        }

        private String _guidDocument;
        /// <summary>
        /// Guid del Comprobante que esta siendo procesado.
        /// </summary>
        public String GuidDocument
        {
            get { return _guidDocument; }
            set { _guidDocument = value; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Both start as String.Empty, so unset values read as empty text, never null.
        /// </summary>
        public GetComprobanteParameter()
        {
            _guidDocument = String.Empty;
            _guidSession = String.Empty;
        }
        #endregion
    }
}
