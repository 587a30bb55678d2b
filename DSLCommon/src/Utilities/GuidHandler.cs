using System;

namespace DSLCommon.Utilities
{
    public static class GuidHandler
    {
        /// <summary>
        /// El guid del texto; uno nuevo si esta vacio
        /// </summary>
        public static Guid GetGuid(string guid)
        {
            return string.IsNullOrEmpty(guid) ? Guid.NewGuid() : new Guid(guid);
        }
    }
}
