/*
 * Single auto-property index name; null until a caller sets it.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class MetadataIndexParameter
    {
        public String Index { get; set; }
    }
}
