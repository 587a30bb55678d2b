/*
 * Parameter holder with two string properties, GuidDSL and Rfc; the Guid is kept as text, so no
 * format check happens here.
 */
using System;

namespace DigitalStorageRepository.Parameters.Certificado
{
    public class CertificadoParameter
    {
        #region Properties

        private String _guidDSL;
        public String GuidDSL
        {
            get { return _guidDSL; }
            set { _guidDSL = value; }
        }

        private String _rfc;
        public String Rfc
        {
            get { return _rfc; }
            set { _rfc = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Both strings start empty, not null.
        /// </summary>
        public CertificadoParameter()
        {
            _guidDSL = String.Empty;
            _rfc = String.Empty;
        }
        #endregion
    }
}
