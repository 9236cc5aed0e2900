// Added (missing in the first commit): marks the webphone pages that visitors open without logging in to the web GUI.
namespace VelneZa.GUI
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class WebphoneAnonymusAttribute : Attribute
    {
    }
}
