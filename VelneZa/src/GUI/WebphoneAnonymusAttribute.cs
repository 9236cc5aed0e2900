namespace VelneZa.GUI
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class WebphoneAnonymusAttribute : Attribute
    {
    }
}
