/*
 * Adds no members; a distinct type over the inherited sort-aware search settings.
 */
using System;

namespace DigitalStorageRepository.Parameters.Index
{
    public class SearchDocumentSortParameter : SearchDocumentMultiReturnParameter
    {
    }
}
