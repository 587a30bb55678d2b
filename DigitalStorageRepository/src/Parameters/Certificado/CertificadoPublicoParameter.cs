/*
 * Parameter holder with a single Serial string, which the constructor sets to String.Empty so it
 * reads as non-null until assigned.
 */
using System;

namespace DigitalStorageRepository.Parameters.Certificado
{
    public class CertificadoPublicoParameter
    {
        #region Properties

        private String _serial;
        public String Serial
        {
            get { return _serial; }
            set { _serial = value; }
        }
        #endregion

        #region Constructors

        public CertificadoPublicoParameter()
        {
            _serial = String.Empty;
        }
        #endregion
    }
}
