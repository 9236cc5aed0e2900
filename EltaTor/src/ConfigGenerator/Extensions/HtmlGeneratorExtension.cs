/*
 * Turns an HtmlAttribute on a model property into the attribute text of an HTML input. Public
 * fields become lowercase name="value" pairs. OnClick and the two DisableEntityIf properties are
 * gathered as JavaScript statements into a single onclick attribute. The element id is also handed
 * back through the out parameter.
 */
namespace EltaTor.ConfigGenerator.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Text;
    using EltaTor.ConfigGenerator.Attributes;

    /// <summary>
    /// Class containing various extension methods for generating correct Html and
    /// javascript tags.
    /// </summary>
    public static class HtmlGeneratorExtension
    {
        /// <summary>
        /// Generates a string of all the various properties from the Html attributes.
        /// </summary>
        /// <param name="attribute"></param>
        /// <param name="property"></param>
        /// <returns></returns>
        public static string GenerateHtmlAttributes(this HtmlAttribute attribute, PropertyInfo property, out string id)
        {
            StringBuilder str = new StringBuilder();
            List<String> jsStatements = new List<string>();

            var type = typeof(HtmlAttribute);

            // An empty Id becomes id_ plus the property name and is written back into the
            // attribute, so the field loop below emits it. For a property named Port this gives
            // id_Port.
            if (string.IsNullOrEmpty(attribute.Id))
            {
                id = string.Format("id_{0}", property.Name);
                attribute.Id = id;
            }
            else
            {
                id = attribute.Id;
            }

            // Only public fields are walked, so properties such as Title or CustomView never
            // appear in the output. Field order is whatever reflection returns.
            var fields = type.GetFields();

            foreach (var field in fields)
            {
                var value = type.GetField(field.Name).GetValue(attribute);
                if (value != null)
                {
                    if (field.Name.Equals("OnClick"))
                    {
                        jsStatements.Add(value.ToString());
                    }
                    else
                    {
                        // The value is written as given under the lowercased field name, and any
                        // non-null field produces a pair. For example, Id "id_Port" gives
                        // id="id_Port" .
                        str.Append(string.Format(" {0}=\"{1}\" ", field.Name.ToLower(), value));
                    }
                }
            }

            var disableEntityIfFalse = type.GetProperty("DisableEntityIfFalse").GetValue(attribute, null);
            var disableEntityIfTrue = type.GetProperty("DisableEntityIfTrue").GetValue(attribute, null);

            if (disableEntityIfFalse != null)
            {
                // A target containing a semicolon is passed on unchanged; otherwise it is prefixed
                // with id_. For an element id_Enabled with target Host this gives
                // disableEntityIfFalse('id_Enabled','id_Host').
                var targetEntity = disableEntityIfFalse.ToString();

                if (targetEntity.Contains(";"))
                {
                    jsStatements.Add(string.Format("disableEntityIfFalse('{0}','{1}')", id, targetEntity));
                }
                else
                {
                    jsStatements.Add(string.Format("disableEntityIfFalse('{0}','id_{1}')", id, targetEntity));
                }
            }

            if (disableEntityIfTrue != null)
            {
                // Same rule as the false case, but calls disableEntityIfTrue.
                string targetEntity = disableEntityIfTrue.ToString();
                // If there is a semi-colon then assume an implicit javascript statement -
                // otherwise assume we're passing the id of an element.
                if (disableEntityIfTrue.ToString().Contains(";"))
                {
                    jsStatements.Add(string.Format("disableEntityIfTrue('{0}','{1}')", id, targetEntity));
                }
                else
                {
                    jsStatements.Add(string.Format("disableEntityIfTrue('{0}','id_{1}')", id, targetEntity));
                }
            }

            // OnClick code comes first, then the false handler, then the true handler, all joined
            // by semicolons. OnClick "check()" with DisableEntityIfTrue "Host" on id_Enabled gives
            // onclick="check();disableEntityIfTrue('id_Enabled','id_Host')".
            if (jsStatements.Count > 0)
            {
                str.Append(string.Format(" {0}=\"{1}\" ", "onclick", string.Join(";", jsStatements)));
            }

            return str.ToString();
        }
    }
}
