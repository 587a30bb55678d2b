/*
 * Three auto-property Guid strings; with no constructor, each reads null until set.
 */
using System;

namespace DigitalStorageRepository.Parameters.Document
{
    public class DocumentRefParameter
    {
        public String GuidDocumento { get; set; }

        public String GuidRelacionado { get; set; }

        public String GuidPertenece { get; set; }
    }
}
