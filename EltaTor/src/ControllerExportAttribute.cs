using System;
using System.ComponentModel.Composition;
using System.Web.Mvc;

namespace EltaTor
{
    /// <summary>
    /// Exports a controller to MEF as an IController, with its name as metadata.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class ControllerExportAttribute : ExportAttribute, IControllerMetadata
    {
        public ControllerExportAttribute() : base(typeof(IController))
        {
        }

        public ControllerExportAttribute(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public string ControllerName
        {
            get { return Name; }
        }
    }
}
