/*
 * Extension methods that move AddressbookEntry data in and out of the web layer. They build an
 * entry from posted form fields, render a hidden HTML details block shown as a tooltip beside a
 * phone number, and expand caller-ID patterns by replacing $Property tokens with the entry's
 * values. The form and pattern methods both use reflection over AddressbookEntry, so renaming its
 * properties changes which form keys and tokens they recognise.
 */
using System;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using VeltaBex.Config.Addressbook;
using GarmeNia.Util;

namespace VeltaBex.Addressbook
{
    public static class AddressbookEntryExtension
    {
        /// <summary>
        /// Fills each public property from the form field of the same name. Missing or empty fields
        /// leave the property at its default. Values are assigned as strings, so assigning to a
        /// property of another type throws, the catch swallows it, and that property stays unset.
        /// </summary>
        public static AddressbookEntry GetAddressbookEntry(this FormCollection collection)
        {
            var entry = new AddressbookEntry();
            var entryType = typeof (AddressbookEntry);
            foreach (var prop in entryType.GetProperties())
            {
                string propName = prop.Name;
                // The id property is read from the form key addressbookEntryId rather than from
                // its own name.
                if (prop.Name == "id")
                {
                    propName = "addressbookEntryId";
                }

                var propValue = collection[propName];
                if (!string.IsNullOrEmpty(propValue))
                {
                    try
                    {
                        prop.SetValue(entry, propValue, null);
                    }
                    catch
                    {
                    }
                }
            }

            return entry;
        }

        /// <summary>
        /// Each call takes a freshly generated id, so several tooltips on one page get distinct
        /// element ids. The inner div with the _info suffix and the hidden class holds the detail
        /// table. Entry values are HTML-encoded before they are inserted.
        /// </summary>
        public static string GetQtipHtml(this AddressbookEntry entry, string phoneNumber)
        {
            return string.Format(@"
                                <div id=""addressbook_{0}"" style=""display: inline;margin: 0px !important"" class=""addressbookInfo"">                
                                <img src=""/Content/_images/phone_small.png"" alt=""Contact details"" style=""margin: 0px !important"" />
                                <div id=""addressbook_{0}_info"" class=""hidden"">
                                    <table>
                                        <tbody>
                                        <tr>
                                            <td><b>First name:</b></td>
                                            <td>{2}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Last name:</b></td>
                                            <td>{3}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Company:</b></td>
                                            <td>{4}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Known phone number:</b></td>
                                            <td>{5}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Known email address:</b></td>
                                            <td>{6}</td>
                                        </tr>
                                        <tr>
                                            <td><b>Known location:</b></td>
                                            <td>{7}</td>
                                        </tr>
                                    </tbody>
                                   </table>
                                </div>
                            </div>",
                             UniqueIdGenerator.GenerateId(),
                             phoneNumber,
                             WebUtility.HtmlEncode(entry.FirstName),
                             WebUtility.HtmlEncode(entry.LastName),
                             WebUtility.HtmlEncode(entry.Company),
                             WebUtility.HtmlEncode(entry.PhoneNumber),
                             WebUtility.HtmlEncode(entry.Email),
                             WebUtility.HtmlEncode(entry.Address));
        }

        /// <summary>
        /// Works on the pattern split at single spaces. Each part holding a $Name token is replaced
        /// everywhere in the pattern by the value of the entry property Name. The part is removed
        /// instead if there is no such property or its value is null. Parts without a token are
        /// kept. For example, with FirstName Ann and LastName Lee, "$FirstName $LastName" becomes
        /// "Ann Lee". If the entry had no property Foo, "$FirstName $Foo" would become "Ann ",
        /// keeping the separating space.
        /// </summary>
        public static string GetCallerIdPatterMatch(this AddressbookEntry entry, string pattern)
        {
            // Split the pattern with whitespace
            var parts = pattern.Split(' ');
            Type entryType = typeof(AddressbookEntry);
            foreach (string part in parts)
            {
                // Find the pattern(e.g. $FirstName)
                Match match = Regex.Match(part, @"\s?\$(\w+)\s?");
                if (match.Success && match.Groups.Count >= 2)
                {
                    var propName = match.Groups[1].ToString();

                    var prop = entryType.GetProperty(propName);
                    if (prop == null)
                    {
                        pattern = pattern.Replace(part, string.Empty);
                        continue;
                    }

                    var propVal = prop.GetValue(entry, null);
                    if (propVal == null)
                    {
                        pattern = pattern.Replace(part, string.Empty);
                        continue;
                    }

                    // The whole part is replaced, not just the token, so text attached to a token
                    // is lost: "($Company)" becomes the company name without its parentheses.
                    pattern = pattern.Replace(part, propVal.ToString());
                }
            }

            return pattern;
        }
    }
}
