using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using EltaTor;

namespace CyraLia
{
    /// <summary>
    /// Creates controllers from the MEF container: first the IController exports whose
    /// [ControllerExport] name matches, then the Controller types the RegistrationBuilder exported
    /// under their own type ("Home" finds HomeController). Every request gets a new part, so a
    /// controller instance is never used twice.
    /// </summary>
    public class MefControllerFactory : DefaultControllerFactory
    {
        private static readonly string IControllerContract = AttributedModelServices.GetContractName(typeof(IController));

        private readonly CompositionContainer container;
        private readonly Dictionary<string, Tuple<ComposablePartDefinition, ExportDefinition>> byName =
            new Dictionary<string, Tuple<ComposablePartDefinition, ExportDefinition>>(StringComparer.OrdinalIgnoreCase);

        public MefControllerFactory(CompositionContainer container)
        {
            this.container = container;
            var parts = container.Catalog.Parts.ToList();
            foreach (var part in parts)
            {
                foreach (var export in part.ExportDefinitions.Where(e => e.ContractName == IControllerContract))
                {
                    object name;
                    if (export.Metadata.TryGetValue("ControllerName", out name) && name != null && !byName.ContainsKey((string)name))
                    {
                        byName.Add((string)name, Tuple.Create(part, export));
                    }
                }
            }
            foreach (var part in parts)
            {
                foreach (var export in part.ExportDefinitions)
                {
                    string typeName = export.ContractName.Substring(export.ContractName.LastIndexOf('.') + 1);
                    if (export.ContractName != IControllerContract && typeName.EndsWith("Controller") && typeName.Length > "Controller".Length)
                    {
                        string name = typeName.Substring(0, typeName.Length - "Controller".Length);
                        if (!byName.ContainsKey(name))
                        {
                            byName.Add(name, Tuple.Create(part, export));
                        }
                    }
                }
            }
        }

        public override IController CreateController(RequestContext requestContext, string controllerName)
        {
            Tuple<ComposablePartDefinition, ExportDefinition> found;
            if (controllerName != null && byName.TryGetValue(controllerName, out found))
            {
                var part = found.Item1.CreatePart();
                container.SatisfyImportsOnce(part);
                var controller = part.GetExportedValue(found.Item2) as IController;
                if (controller != null)
                {
                    return controller;
                }
            }
            return base.CreateController(requestContext, controllerName);
        }
    }
}
