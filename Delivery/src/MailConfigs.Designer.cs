namespace Delivery {
    using System.Runtime.Serialization;
    using System;
    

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
