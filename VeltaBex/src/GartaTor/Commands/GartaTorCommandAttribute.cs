using System;

namespace VeltaBex.GartaTor.Commands
{
    /// <summary>
    /// Marks a class as a GartaTor command (CommandFactory lists the commands explicitly).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class GartaTorCommandAttribute : Attribute
    {
    }

    /// <summary>
    /// The same mark under the other spelling the commands use.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class GartatorCommandAttribute : Attribute
    {
    }
}
