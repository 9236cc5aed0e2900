using System;

namespace GarmeNia.Util
{
    public static class UniqueIdGenerator
    {
        /// <summary>
        /// A new id: 32 hex digits, usable in file names and HTML ids.
        /// </summary>
        public static string GenerateId()
        {
            return Guid.NewGuid().ToString("N");
        }
    }
}
