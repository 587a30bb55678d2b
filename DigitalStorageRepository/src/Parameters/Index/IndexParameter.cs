/*
 * Single auto-property index name, null until assigned.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class IndexParameter
    {
        public string Index { get; set; }
    }
}
