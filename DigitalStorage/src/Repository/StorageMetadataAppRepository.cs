using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using DigitalStorageRepository.Metadata;
using DigitalStorageRepository.Parameters.Metadata;
using DSLCommon;

namespace DigitalStorage.Repository
{
    /// <summary>
    /// Metadatos de aplicacion de los documentos de una empresa, elementos de su MetadataApp
    /// </summary>
    public class StorageMetadataAppRepository : MetadaRepository
    {
        private readonly StorageMetadataRepository _metadata;

        public StorageMetadataAppRepository(string guidDSL)
        {
            _metadata = new StorageMetadataRepository(guidDSL);
        }

        /// <summary>
        /// El metadato de aplicacion de un documento (MetadataAppParameter: GuidDocument, MetadataType)
        /// </summary>
        public override string GetResult<TParameter>(TParameter parametros)
        {
            var app = (MetadataAppParameter)(object)parametros;
            Metadata document = _metadata.GetResult(app.GuidDocument + ".xml");
            return document == null ? string.Empty : Value(document, app.MetadataType);
        }

        public override IEnumerable<string> GetResults<TParameter>(TParameter parametros)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// status: el texto del elemento status; FileDocument: el elemento AdditionalDoctoDigital (los datos del archivo
        /// y de sus acuses) en XML. Vacio si el documento no lo tiene.
        /// </summary>
        public static string Value(Metadata document, MetadataAppType type)
        {
            string name = type == MetadataAppType.FileDocument ? "AdditionalDoctoDigital" : type.ToString();
            XmlElement element = document.MetadataApp?.Any?.FirstOrDefault(e => e.Name == name);
            if (element == null)
            {
                return string.Empty;
            }
            return type == MetadataAppType.FileDocument ? element.OuterXml : element.InnerText;
        }
    }
}
