/*
 * Parameter holder for a metadata term and its value, both free-form strings with no validation in
 * the setters.
 */
using System;

namespace DigitalStorageRepository.Parameters.Document
{
    public class DocumentMetadataParameter
    {
        #region Properties

        private String _term;

        public String Term
        {
            get { return _term; }
            set { _term = value; }
        }

        private String _value;

        public String Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Both start as String.Empty, so a fresh instance can be passed on without null checks on
        /// either field.
        /// </summary>
        public DocumentMetadataParameter()
        {
            _term = String.Empty;
            _value = String.Empty;
        }
        #endregion
    }
}
