using System;
using System.Configuration;
using ConfigurationManagement.Configuration.KeyValueElement;

namespace ConfigurationManagement.Configuration.Collections
{
    /// <summary>
    /// Esta clase contiene los elmentos de configuracion
    /// </summary>
    public class SectionKeyValueCollection : ConfigurationElementCollection
    {

        /// <summary>
        /// Metodo que regresa un valor de KeyValueEntryElement segun el indice
        /// </summary>
        /// <param name="index">Indice de la configuracion a consultar</param>
        public new KeyValueEntryElement this[int index]
        {
            get
            {
                return BaseGet(index) as KeyValueEntryElement;
            }
            set
            {
                if (BaseGet(index) != null)
                    BaseRemoveAt(index);
                this.BaseAdd(index, value);
            }
        } 

        /// <summary>
        /// Metodo que regresa un valor de KeyValueEntryElement segun el Key del valor
        /// </summary>
        /// <param name="index">Key de la configuracion a consultar</param>
        public new KeyValueEntryElement this[string index]
        {
            get
            {
                return BaseGet(index) as KeyValueEntryElement;
            }
            set
            {
                int position = BaseGet(index) != null ? BaseIndexOf(BaseGet(index)) : Count;
                if (BaseGet(index) != null)
                    BaseRemove(index);
                this.BaseAdd(position, value);
            }
        }

        /// <summary>
        /// Metodo utilizado para la creacion de un nuevo KeyValueEntryElement
        /// </summary>
        protected override ConfigurationElement CreateNewElement()
        {
            return new KeyValueEntryElement();
        }

        /// <summary>
        /// Metodo que regresa el Key de un KeyValueEntryElement
        /// </summary>
        /// <param name="element"></param>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((KeyValueEntryElement)element).Key;
        }

        /// <summary>
        /// Propiedad que informa si la coleccion es Solo Lectura
        /// </summary>
        public override bool IsReadOnly()
        {
            return false;
        }

        /// <summary>
        /// Metodo que agrega un nuevo elemento
        /// </summary>
        /// <param name="element">Object de tipo KeyValueEntryElement</param>
        public void Add(KeyValueEntryElement element)
        {

            if (BaseGet(element.Key) != null)
                BaseRemove(element.Key);
            BaseAdd(element);
        }
    }
}
