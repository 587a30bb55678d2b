/*
 * Data contract that describes one email: recipients, sender, subject, body, attachments and the
 * mail server settings to use. The classes hold data only; no property checks its value, so
 * addresses and attachment content are passed on as given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Delivery
{
    [DataContract]
    public class MailDocument
    {
        /// <summary>
        /// Defaults to false, so the body is sent as plain text unless the caller sets this flag.
        /// </summary>
        private bool _isBodyHtml = false;
        private string _to;
        private string _from;
        private string _bcc ;
        private string _cc ;
        private string _title ;
        private string _body ;
        private List<Atachment> _atachments;
        private MailConfigsMailConfig _mailConfig;

        [DataMember]
        public bool IsBodyHtml
        {
            get { return _isBodyHtml; }
            set { _isBodyHtml = value; }
        }


        [DataMember]
        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        [DataMember]
        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        [DataMember]
        public string Bcc
        {
            get { return _bcc; }
            set { _bcc = value; }
        }

        [DataMember]
        public string Cc
        {
            get { return _cc; }
            set { _cc = value; }
        }

        [DataMember]
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }


        [DataMember]
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }

        [DataMember]
        public List<Atachment> Atachments
        {
            get
            {
                // Creates the list on first read, so this getter never returns null, even after
                // null was assigned; callers can add attachments straight away.
                _atachments = _atachments == null ? new List<Atachment>() : _atachments;
                return _atachments;
            }
            set { _atachments = value; }
        }


        [DataMember]
        public MailConfigsMailConfig MailConfig
        {
            get { return _mailConfig; }
            set { _mailConfig = value; }
        }
    }

    /// <summary>
    /// One attachment with its file name and content held as a string.
    /// </summary>
    [DataContract]
    public class Atachment
    {
        [DataMember]
        public string FileName { get; set; }

        [DataMember]
        public string FileContentB64 { get; set; }
    }
}
