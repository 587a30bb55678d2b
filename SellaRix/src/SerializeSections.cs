namespace SellaRix
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Xml.Serialization;

    /// <remarks/>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class appSettingsDescriptionManager
    {
        private appSettingsDescriptionManagerAdd[] appSettingsDescriptionField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("add", IsNullable = false)]
        public appSettingsDescriptionManagerAdd[] AppSettingsDescription
        {
            get
            {
                return this.appSettingsDescriptionField;
            }
            set
            {
                this.appSettingsDescriptionField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType = true)]
    public class appSettingsDescriptionManagerAdd
    {
        private decimal keyField;

        private string descriptionField;

        private bool valueField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public decimal key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCode("xsd", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.ComponentModel.DesignerCategory("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false)]
    public class entry
    {
    
        private string keyField;

        private string valueField;

        private bool lockAttributesField;

        private bool lockItemField;

        private string descriptionField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }
    
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    
        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool LockAttributes
        {
            get
            {
                return this.lockAttributesField;
            }
            set
            {
                this.lockAttributesField = value;
            }
        }
    
        /// <remarks/>
        [XmlAttributeAttribute()]
        public bool LockItem
        {
            get
            {
                return this.lockItemField;
            }
            set
            {
                this.lockItemField = value;
            }
        }
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
    
    }

    public class SectionsUtils
    {
        public static Dictionary<string, entry> ConvertToSectionSerializer(Dictionary<string, Object> values)
        {
            var res = new Dictionary<string, entry>();
            foreach (var item in values)
            {
                var objItemSerializer =new entry()
                {
                    Key = item.Key,
                    LockAttributes = ((ConfigurationElement)item.Value).LockAttributes.Count>0 && ((ConfigurationElement)item.Value).LockAttributes.Contains("value") ? true:false,
                    LockItem = ((ConfigurationElement)item.Value).LockItem
                };
                if (item.Value.GetType() == typeof(KeyValueConfigurationElement))
                {
                  objItemSerializer.Value = ((KeyValueConfigurationElement)item.Value).Value;
                }
                else if (item.Value.GetType() == typeof(Implement.AppSettingsDescElement))
                {
                    objItemSerializer.Value = ((Implement.AppSettingsDescElement)item.Value).Value;
                    objItemSerializer.Description = ((Implement.AppSettingsDescElement)item.Value).Description;
                }
                
                res.Add(item.Key, objItemSerializer);
            }

            return res;
        }

        public static Dictionary<string,object> ConvertToObjectElement(Dictionary<string, entry> values)
        {
            var res = new Dictionary<string, object>();

            foreach(var item in values)
            {
                res.Add(item.Key, item.Value);
            }

            return res;
        }
    }
}
