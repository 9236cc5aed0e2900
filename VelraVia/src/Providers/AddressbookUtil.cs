/*
 * Builds, by reflection, the list of AddressbookEntry property names that are not marked with
 * ConfigIgnoreFieldAttribute.
 */
using VeltaBex.Config.Addressbook;
using GarmeNia.Settings.Attributes;
using GarmeNia.Util;
using System.Collections.Generic;

namespace VelraVia.Providers
{
    class AddressbookUtil
    {
        public static List<string> GetAddressbookEntryProps()
        {
            var list = new List<string>();
            foreach(var info in typeof(AddressbookEntry).GetProperties())
            {
                // A property carrying the ignore attribute is left out, and the name of every
                // other property returned by GetProperties is added.
                var attr = info.GetCustomAttribute<ConfigIgnoreFieldAttribute>();
                if (attr == null)
                {
                    list.Add(info.Name);
                }
            }
            return list;
        }
    }
}
