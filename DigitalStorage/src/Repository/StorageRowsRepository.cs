using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using DigitalStorageRepository.Index;
using DigitalStorageRepository.Parameters.Index;
using DSLCommon;
using StorageBaseEntities;

namespace DigitalStorage.Repository
{
    /// <summary>
    /// Busquedas en los documentos de una empresa (SearchDocumentParameter: IndexName es su almacen, Keyword la consulta)
    /// </summary>
    public class StorageRowsRepository : QueryViewerRowsRepository
    {
        /// <summary>
        /// Los archivos de los documentos que cumplen todos los terminos campo:valor (entre comillas o no) de la consulta.
        /// Un valor "v*" es cualquiera que empiece con v, "NOT v" cualquiera menos v.
        /// </summary>
        public override QueryViewerRows GetResult<TParameter>(TParameter parametros)
        {
            var search = (SearchDocumentParameter)(object)parametros;
            var terms = Regex.Matches(search.Keyword, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
                .Select(m => (m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).Split(new[] { ':' }, 2)).ToList();
            var metadata = new StorageMetadataRepository(search.IndexName);
            string folder = StorageMetadataRepository.Folder(search.IndexName);
            var result = new QueryViewerRows();
            if (Directory.Exists(folder))
            {
                foreach (string file in Directory.GetFiles(folder, "*.xml").Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal))
                {
                    Metadata document = metadata.GetResult(file);
                    if (terms.All(t => Matches(FieldValues(document, t[0]), t.Length > 1 ? t[1] : string.Empty)))
                    {
                        result.rows.Add(file);
                    }
                }
            }
            return result;
        }

        public override IEnumerable<QueryViewerRows> GetResults<TParameter>(TParameter parametros)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Los valores de un campo de un documento: guid, type, guidReference (los documentos a los que hace referencia),
        /// appStatus (su estatus); otro nombre, los atributos de ese nombre en su cuerpo
        /// </summary>
        public static IEnumerable<string> FieldValues(Metadata document, string field)
        {
            switch (field.ToLower())
            {
                case "guid":
                    return new[] { document.GuidDocument };
                case "type":
                    return new[] { document.Type.ToString() };
                case "guidreference":
                    return StorageDocumentRefRepository.References(document).Select(r => r.Guid);
                case "appstatus":
                    return new[] { StorageMetadataAppRepository.Value(document, MetadataAppType.status) };
                default:
                    XmlElement body = document.Document?.Body;
                    return body == null ? Enumerable.Empty<string>() : body.SelectNodes("descendant-or-self::*/@*").Cast<XmlAttribute>()
                        .Where(a => string.Equals(a.LocalName, field, StringComparison.OrdinalIgnoreCase)).Select(a => a.Value);
            }
        }

        private static bool Matches(IEnumerable<string> values, string value)
        {
            if (value.StartsWith("NOT "))
            {
                return !Matches(values, value.Substring(4));
            }
            if (value.EndsWith("*"))
            {
                return values.Any(v => v != null && v.StartsWith(value.TrimEnd('*'), StringComparison.OrdinalIgnoreCase));
            }
            return values.Any(v => string.Equals(v, value, StringComparison.OrdinalIgnoreCase));
        }
    }
}
