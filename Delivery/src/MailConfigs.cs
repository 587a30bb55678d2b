using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Delivery
{
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DataContract]
    public class MailConfigs
    {

        private MailConfigsMailConfig[] mailConfigField;

        [XmlElementAttribute("MailConfig")]
        [DataMember]
        public MailConfigsMailConfig[] MailConfig
        {
            get
            {
                return this.mailConfigField;
            }
            set
            {
                this.mailConfigField = value;
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [DataContract]
    public class MailConfigsMailConfig
    {
        private string servernameField;
        private string usernameField;
        private string passwordField;
        private string smtpField;
        private int portField;
        private bool portFieldSpecified;
        private bool enableSSLField;
        private bool enableSSLFieldSpecified;
        private bool implicitSSLField;
        private bool implicitSSLFieldSpecified;
        private MailConfigsMailConfigMailService mailServiceField;
        private bool mailServiceFieldSpecified;

        [XmlAttributeAttribute()]
        [DataMember]
        public string servername
        {
            get
            {
                return this.servernameField;
            }
            set
            {
                this.servernameField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DataMember]
        public string username
        {
            get
            {
                return this.usernameField;
            }
            set
            {
                this.usernameField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DataMember]
        public string password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DataMember]
        public string smtp
        {
            get
            {
                return this.smtpField;
            }
            set
            {
                this.smtpField = value;
            }
        }

        [XmlAttributeAttribute()]
        [DataMember]
        public int port
        {
            get
            {
                return this.portField;
            }
            set
            {
                this.portField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool portSpecified
        {
            get
            {
                return this.portFieldSpecified;
            }
            set
            {
                this.portFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        [DataMember]
        public bool enableSSL
        {
            get
            {
                return this.enableSSLField;
            }
            set
            {
                this.enableSSLField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool enableSSLSpecified
        {
            get
            {
                return this.enableSSLFieldSpecified;
            }
            set
            {
                this.enableSSLFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        [DataMember]
        public bool implicitSSL
        {
            get
            {
                return this.implicitSSLField;
            }
            set
            {
                this.implicitSSLField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool implicitSSLSpecified
        {
            get
            {
                return this.implicitSSLFieldSpecified;
            }
            set
            {
                this.implicitSSLFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        [DataMember]
        public MailConfigsMailConfigMailService mailService
        {
            get
            {
                return this.mailServiceField;
            }
            set
            {
                this.mailServiceField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool mailServiceSpecified
        {
            get
            {
                return this.mailServiceFieldSpecified;
            }
            set
            {
                this.mailServiceFieldSpecified = value;
            }
        }
    }
}
