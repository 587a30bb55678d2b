/*
 * Defines one entry of a key/value configuration section. It is a ConfigurationElement whose nine
 * attributes are all strings that default to "", and "key" identifies the entry inside its
 * collection. The section managers read these entries from a file, edit them in memory and copy
 * them back into the file.
 */
using System;
using System.Configuration;
using ConfigurationManagement.Configuration.Collections;

namespace ConfigurationManagement.Configuration.KeyValueElement
{
    public class KeyValueEntryElement : ConfigurationElement
    {
        /// <summary>
        /// Returning false lets the setters below change elements that came from a loaded file,
        /// because the base indexer rejects writes to a read-only element.
        /// </summary>
        public override bool IsReadOnly()
        {
            return false;
        }

        /// <summary>
        /// Key, Value and Enabled are required attributes, while the other six are optional and
        /// read as "" when absent.
        /// </summary>
        [ConfigurationProperty("key", DefaultValue = "", IsRequired = true, IsKey = true)]
        public String Key { 
            get{ return (String)this["key"]; }
            set { this["key"] = value; }
        }

        [ConfigurationProperty("value", DefaultValue = "", IsRequired = true)]
        public String Value { 
            get { return (String)this["value"]; }
            set { this["value"] = value; }
        }

        /// <summary>
        /// Enabled is kept as text, and SetValues stores it lower-cased, so a boolean True arrives
        /// here as "true".
        /// </summary>
        [ConfigurationProperty("enabled", DefaultValue = "", IsRequired = true)]
        public String Enabled { 
            get { return (String)this["enabled"]; }
            set { this["enabled"] = value; }
        }

        [ConfigurationProperty("type", DefaultValue = "", IsRequired = false)]
        public String Type { 
            get { return (String)this["type"]; }
            set { this["type"] = value; }
        }

        [ConfigurationProperty("description", DefaultValue = "", IsRequired = false)]
        public String Description { 
            get { return (String)this["description"]; }
            set { this["description"] = value; }
        }

        [ConfigurationProperty("show_on", DefaultValue = "", IsRequired = false)]
        public String ShowOn
        {
            get { return (String)this["show_on"]; }
            set { this["show_on"] = value; }
        }

        [ConfigurationProperty("options", DefaultValue = "", IsRequired = false)]
        public String Options { 
            get { return (String)this["options"]; }
            set { this["options"] = value; }
        }

        [ConfigurationProperty("mask", DefaultValue = "", IsRequired = false)]
        public String Mask { 
            get { return (String)this["mask"]; }
            set { this["mask"] = value; }
        }

        [ConfigurationProperty("tooltip", DefaultValue = "", IsRequired = false)]
        public String Tooltip { 
            get { return (String)this["tooltip"]; }
            set { this["tooltip"] = value; }
        }

        /// <summary>
        /// Una copia de la entrada con los mismos atributos
        /// </summary>
        public KeyValueEntryElement Copy()
        {
            // Builds a new element that belongs to no collection and carries the same nine
            // attributes. Lock settings and any other base-class state of the source are not
            // copied.
            return new KeyValueEntryElement { Key = Key, Value = Value, Enabled = Enabled, Type = Type, Description = Description, ShowOn = ShowOn, Options = Options, Mask = Mask, Tooltip = Tooltip };
        }
    }
}
