/*
 * Builds an ArrayCommand: the base factory binds its parameters, then the trimmed text of each
 * child "item" element becomes one entry in Items.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using VeltaBex.GartaTor.Commands.Common;

namespace VeltaBex.GartaTor.Factories
{
    class ArrayCommandFactory : GenericCommandFactory<ArrayCommand>
    {
        public override ICommand CreateCommand(XElement xElement, out CommandResult error)
        {
            ICommand command = base.CreateCommand(xElement, out error);
            if (error.Code != (int)ResponseCodes.Ok)
            {
                // A parameter error returns the base command with the error already set.
                return command;
            }
            List<object> items = new List<object>();
            foreach (var item in xElement.Elements("item"))
            {
                string itemVal = item.Value.Trim();
                // Blank items are dropped, so an item holding only spaces adds nothing.
                if (!string.IsNullOrWhiteSpace(itemVal))
                {
                    items.Add(itemVal);
                }
            }
            ((ArrayCommand) command).Items = items;
            return command;
        }
    }
}
