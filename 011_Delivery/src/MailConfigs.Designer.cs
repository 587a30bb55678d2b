namespace Delivery {
    using System.Runtime.Serialization;
    using System;
    

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public partial class MailConfigs {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MailConfig")]
        public MailConfigsMailConfig[] MailConfig {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public partial class MailConfigsMailConfig {
        
        /// <remarks/>
        public string servername {
            get;
            set;
        }

        /// <remarks/>
        public string smtp {
            get;
            set;
        }
        
        /// <remarks/>
        public string username {
            get;
            set;
        }
        
        /// <remarks/>
        public string password {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool mailServiceSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        public MailConfigsMailConfigMailService mailService {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool portSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        public int port {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool enableSSLSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        public bool enableSSL {
            get;
            set;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool implicitSSLSpecified {
            get;
            set;
        }
        
        /// <remarks/>
        public bool implicitSSL {
            get;
            set;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [DataContract]
    public enum MailConfigsMailConfigMailService
    {
        [EnumMember]
        Gmail = 1,
        
        /// <remarks/>
        [EnumMember]
        Hotmail = 2,
        
        /// <remarks/>
        [EnumMember]
        Yahoo = 3,
        [EnumMember]
        Config = 98,
        /// <remarks/>
        [EnumMember]
        NA = 99,
      
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [Serializable()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [DataContract]
    public enum SaveType
    {
        [EnumMember]
        New = 1, 
        [EnumMember]
        Modify = 2,
        [EnumMember]
        Delete = 3,
    }
}
