using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace SaciEntities.Sessions
{
    /// <summary>
    /// Sesion de un usuario de una aplicacion. Los valores de la sesion se guardan solo en el servidor
    /// de sesiones: no viajan con el contrato.
    /// </summary>
    [DataContract]
    public class Session : IExtensibleDataObject
    {
        /// <summary>
        /// Valores de la sesion: un texto se guarda en trozos (chunks), un objeto tal cual.
        /// Se crea al primer uso porque la deserializacion no corre los inicializadores.
        /// </summary>
        private Dictionary<string, object> values;

        private Dictionary<string, object> Values
        {
            get { return values ?? (values = new Dictionary<string, object>()); }
        }

        [DataMember]
        public string guid { get; set; }

        [DataMember]
        public DateTime timeStamp { get; set; }

        [DataMember]
        public Aplication aplication { get; set; }

        [DataMember]
        public User user { get; set; }

        [DataMember]
        public bool isInternal { get; set; }

        public ExtensionDataObject ExtensionData { get; set; }

        /// <summary>
        /// Establece un texto; con append se agrega como un trozo mas del valor
        /// </summary>
        public void SetValue(string name, string value, bool append)
        {
            lock (Values)
            {
                List<string> chunks = append && values.ContainsKey(name) ? values[name] as List<string> : null;
                if (chunks == null)
                    values[name] = chunks = new List<string>();
                chunks.Add(value);
            }
        }

        public void SetValue(string name, object value)
        {
            lock (Values)
                values[name] = value;
        }

        /// <summary>
        /// Valor completo (chunk -1) o uno de sus trozos; null si no existe
        /// </summary>
        public object GetValue(string name, int chunk)
        {
            object value;
            lock (Values)
                values.TryGetValue(name, out value);
            List<string> chunks = value as List<string>;
            if (chunks == null)
                return value;
            return chunk < 0 ? string.Concat(chunks) : chunks[chunk];
        }

        public object GetValue(string name)
        {
            return GetValue(name, -1);
        }

        /// <summary>
        /// Numero de trozos del texto; -1 si no existe o es un objeto complejo
        /// </summary>
        public int GetValueLength(string name)
        {
            object value;
            lock (Values)
                values.TryGetValue(name, out value);
            List<string> chunks = value as List<string>;
            return chunks != null ? chunks.Count : -1;
        }

        public List<string> GetValues()
        {
            lock (Values)
                return values.Keys.ToList();
        }

        public void RemoveValue(string name)
        {
            lock (Values)
                values.Remove(name);
        }
    }
}
