/*
 * Keeps which data fields are shown for each schema in a JSON file named attributes.cfg.
 * SetFilePath must run first: it fixes the folder and creates an empty file if none exists.
 * GetAttributeList then loads the file into the shared static list. Every change rewrites the
 * whole file from that list. A field is matched by its name together with TipoComprobante,
 * TipoDocumento and Version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ADD.DocsViewer.ViewerManager;
using Newtonsoft.Json;

namespace ADD.DocsViewer.XmlData
{
    public static class AttributeControlStatus
    {
        private const string _file = "attributes.cfg";
        private static List<AttributeControl> _attributes = new List<AttributeControl>();
        private static string _path;

        /// <summary>
        /// The folder and file name are joined by plain concatenation, so filePath must end with a
        /// directory separator.
        /// </summary>
        public static void SetFilePath(string filePath)
        {
            if (!File.Exists(filePath + _file))
            {
                // Dispose closes the new file's handle so that later reads and writes can open it.
                File.Create(filePath + _file).Dispose();
            }

            _path = filePath;
        }

        public static List<AttributeControl> GetAttributeList()
        {
            // An empty file deserializes to null, which the check below turns into an empty list.
            _attributes = JsonConvert.DeserializeObject<List<AttributeControl>>(File.ReadAllText(_path + _file));

            if (_attributes ==  null)
            {
                _attributes = new List<AttributeControl>();
            }

            return _attributes;
        }

        /// <summary>
        /// No duplicate check is made here. The matching methods below act on the first entry they
        /// find.
        /// </summary>
        public static void AddAttribute(string attribute, SchemaType schemaType)
        {
            _attributes.Add(new AttributeControl {Name = attribute, schemaType = schemaType});
            Save();
        }

        public static void RemoveAttribute(string attribute, SchemaType schemaType)
        {

            if (_attributes.Any())
            {
                // First throws if no entry matches. An empty list skips both the removal and the
                // save.
                AttributeControl _attribute = _attributes.First(a => a.Name == attribute && a.schemaType.TipoComprobante == schemaType.TipoComprobante &&
                                                                     a.schemaType.TipoDocumento == schemaType.TipoDocumento && a.schemaType.Version == schemaType.Version);
                _attributes.Remove(_attribute);
                Save();
            }
        }

        public static void StatusAttribute(string attribute, SchemaType schemaType, bool enabled, AttributeGridControl gridControl)
        {
            if (_attributes.Any())
            {
                IEnumerable<AttributeControl> _attribute = _attributes.Where(a => a.Name == attribute && a.schemaType.TipoComprobante == schemaType.TipoComprobante &&
                                                                                  a.schemaType.TipoDocumento == schemaType.TipoDocumento &&
                                                                                  a.schemaType.Version == schemaType.Version);
                if (_attribute.Any())
                {
                    // The old entry is removed and a new one added, which moves the updated field
                    // to the end of the list.
                    _attributes.Remove(_attribute.First());
                }

                _attributes.Add(new AttributeControl {Name = attribute, schemaType = schemaType, Enabled = enabled,GridControl=gridControl});
            }
            else
            {
                _attributes.Add(new AttributeControl {Name = attribute, schemaType = schemaType, Enabled = enabled, GridControl = gridControl});
            }

            Save();
        }

        public static bool FindAttribute(string attribute, SchemaType schemaType, bool enabled)
        {
            // The caller's value is returned when no stored entry matches. For example, a field
            // never saved and passed as true stays shown.
            bool _enabled = enabled;
            if (_attributes.Any())
            {
                IEnumerable<AttributeControl> _attribute = _attributes.Where(a => a.Name == attribute && a.schemaType.TipoComprobante == schemaType.TipoComprobante &&
                                                                                  a.schemaType.TipoDocumento == schemaType.TipoDocumento &&
                                                                                  a.schemaType.Version == schemaType.Version);
                if (_attribute.Any())
                {
                    _enabled = _attribute.First().Enabled;
                }
            }

            return _enabled;
        }
        private static void Save()
        {
            String attributes = JsonConvert.SerializeObject(_attributes);
            if (File.Exists(_path + _file))
            {
                // The old file is deleted, then written again in full from the serialized list.
                File.Delete(_path+_file);
            }
        
            File.WriteAllText(_path+_file, attributes);

           
        }
    }
}
