/*
 * Report and output options passed to FileService when it builds deliverables. OutputFileName is
 * the base name for every produced file. TemplateFileName, when not "", replaces the default
 * report template in several session types. TipoDocumento, Folio and Serie switch report
 * parameters to the model, series and folio form. The IsPreview, IsCopy and IsCanceled flags go to
 * the report service as "1" or "0".
 */
using DSLCommon;
using System.Runtime.Serialization;

namespace Delivery
{
    [DataContract]
    public class TemplateInfo
    {
        private string _templateFileName;
        private string _companyName;
        private string _outputFileName;
        private string _imagenCBB;
        private string _folio;
        private string _serie;
        /// <summary>
        /// Used only when TipoDocumento is 0 and Folio and Serie are both "".
        /// </summary>
        private TipoDocumentoFDD _tipoDocumentoFDD;
        private bool _isCanceled=false;
        private bool _isPreview= false;
        /// <summary>
        /// Any nonzero value makes GetPDF treat the document as OtrosDocumentos.
        /// </summary>
        private int _tipoDocumento = 0;
        private bool _isCopy = false;

        [DataMember]
        public string TemplateFileName
        {
            get { return _templateFileName; }
            set { _templateFileName = value; }
        }


        [DataMember]
        public string CompanyName
        {
            get { return _companyName; }
            set { _companyName = value; }
        }

        [DataMember]
        public string OutputFileName
        {
            get { return _outputFileName; }
            set { _outputFileName = value; }
        }

        [DataMember]
        public string ImagenCBB
        {
            get { return _imagenCBB; }
            set { _imagenCBB = value; }
        }

        [DataMember]
        public string Folio
        {
            get { return _folio; }
            set { _folio = value; }
        }

        [DataMember]
        public string Serie
        {
            get { return _serie; }
            set { _serie = value; }
        }

        [DataMember]
        public int TipoDocumento
        {
            get { return _tipoDocumento; }
            set { _tipoDocumento = value; }
        }

        [DataMember]
        public TipoDocumentoFDD TipoDocumentoFDD
        {
            get { return _tipoDocumentoFDD; }
            set { _tipoDocumentoFDD = value; }
        }


        /// <summary>
        /// GetPDF can set this to true when storage reports the document as CANCELADO; the change
        /// stays on the caller's object.
        /// </summary>
        [DataMember]
        public bool IsCanceled
        {
            get { return _isCanceled; }
            set { _isCanceled = value; }
        }


        [DataMember]
        public bool IsPreview
        {
            get { return _isPreview; }
            set { _isPreview = value; }
        }

        [DataMember]
        public bool IsCopy
        {
            get { return _isCopy; }
            set { _isCopy = value; }
        }
    }
}
