/*
 * Holds a command name and its parameter names, serialized into the dictionary that the config
 * generator controller returns as JSON.
 */
using System.Collections.Generic;

namespace BeltaLix.GUI.Model
{
    class GartatorInfo
    {
        public string Name { get; private set; }
        public List<string> Attributes { get; private set; }

        public GartatorInfo(string name)
        {
            Name = name;
            Attributes = new List<string>();
        }

        public GartatorInfo(string name, List<string> attributes)
        {
            Name = name;
            Attributes = attributes;
        }
    }
}
