/*
 * Extension on HtmlHelper that turns a dictionary of validation attributes into a string of
 * name="value" pairs for hand-built HTML.
 */
namespace EltaTor.ConfigGenerator.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Text;

    /// <summary>
    /// Class containing extensions methods to the MVC HtmlHelper classes,
    /// specifically providing convenience methods for generating HTML attributes.
    /// </summary>
    public static class HelperExtensions
    {

        /// <summary>
        /// Returns null, not an empty string, for an empty dictionary. For {data-val: true,
        /// data-val-required: "Name"} the result is ` data-val="True"  data-val-required="Name" `,
        /// with one space at each end and two between pairs.
        /// </summary>
        public static string GetValidationAttributeString<TModel>(
            this HtmlHelper<TModel> html,
            IDictionary<String, Object> validationAttributes)
        {

            if (validationAttributes.Count == 0)
            {
                return null;
            }

            StringBuilder str = new StringBuilder();

            foreach (var validationAttribute in validationAttributes)
            {

                str.
                    Append(" ").
                        Append(String.Format("{0}=\"{1}\"", validationAttribute.Key, validationAttribute.Value)).
                    Append(" ");

            }

            return str.ToString();

        }
    }
}
