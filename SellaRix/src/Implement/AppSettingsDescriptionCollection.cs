namespace SellaRix.Implement
{
    using System.Configuration;

    public class AppSettingsDescElement : ConfigurationElement
    {
        [ConfigurationProperty("key", DefaultValue = "", IsKey = true, IsRequired = true)]
        public string Key
        {
            get
            {
                return (string)this["key"];
            }
            set
            {
                this["key"] = value;
            }
        }

        [ConfigurationProperty("value", DefaultValue = "", IsKey = false, IsRequired = true)]
        public string Value
        {
            get
            {
                return (string)this["value"];
            }
            set
            {
                this["value"] = value;
            }
        }

        [ConfigurationProperty("description", DefaultValue = "", IsKey = false, IsRequired = true)]
        public string Description
        {
            get
            {
                return (string)this["description"];
            }
            set
            {
                this["description"] = value;
            }
        }

        public override bool IsReadOnly()
        {
            return false;
        }
    }

    public class AppSettingsDescriptionCollection : ConfigurationElementCollection
    {
        public new AppSettingsDescElement this[string index]
        {
            get
            {
                return BaseGet(index) as AppSettingsDescElement;
            }
            set
            {
                if (BaseGet(value.Key) != null)
                {
                    throw new System.Exception(string.Format("El elemento con llave \"{0}\" ya existe", value.Key));
                }

                if (BaseGet(index) != null)
                {
                    this.BaseRemove(index);
                }

                this.BaseAdd(value);
            }
        }

        public new AppSettingsDescElement this[int index]
        {
            get
            {
                return BaseGet(index) as AppSettingsDescElement;
            }
            set
            {
                if (BaseGet(value.Key) != null)
                {
                    throw new System.Exception(string.Format("El elemento con llave \"{0}\" ya existe", value.Key));
                }

                if (BaseGet(index) != null)
                {
                    this.BaseRemoveAt(index);
                }

                this.BaseAdd(index, value);
            }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new AppSettingsDescElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((AppSettingsDescElement)element).Key;
        }

        public void Add(AppSettingsDescElement element)
        {
            if (BaseGet(element.Key) != null)
            {
                throw new System.Exception(string.Format("El elemento con llave \"{0}\" ya existe", element.Key));
            }
            this.BaseAdd(element);
        }
        
        public override bool IsReadOnly()
        {
            return false;
        }

    }
}
