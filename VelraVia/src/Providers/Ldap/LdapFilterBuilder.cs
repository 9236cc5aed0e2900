/*
 * Builds an LDAP search filter string in RFC 4515 syntax from column conditions that are ORed
 * together. Each OrLike or OrEq call maps a column name to one or more LDAP attribute names
 * through the supplied dictionary, escapes the value and appends a term; every call returns the
 * builder, so calls can be chained. GetFilter then wraps several terms in an outer OR. It returns
 * null when every requested column was unknown and an empty string when no condition was requested
 * at all.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace VelraVia.Providers.Ldap
{
	class LdapFilterBuilder
	{
        /// <summary>
        /// Every OrLike or OrEq call adds 1 here; foundFiltersNumber counts only calls whose column
        /// was in the dictionary.
        /// </summary>
        private int searchedFiltersNumber;
        private int foundFiltersNumber;
		private Dictionary<string, LdapProperty> availableColumns;

		private StringBuilder filterBuilder = new StringBuilder();

		public LdapFilterBuilder(Dictionary<string, LdapProperty> columns)
		{
            availableColumns = columns;
		}

		public LdapFilterBuilder OrLike(string column, string likeValue)
        {
            searchedFiltersNumber++;

			// An unknown column still counts as searched but adds no term.
			var ldapProps = GetLdapProps(column);
            if (ldapProps == null)
            {
                return this;
            }

			AddLike(ldapProps, likeValue);
			return this;
		}

		public LdapFilterBuilder OrEq(string column, string value)
        {
            searchedFiltersNumber++;

            var ldapProps = GetLdapProps(column);
            if (ldapProps == null)
            {
                return this;
            }

			AddEq(ldapProps, value);
			return this;
		}

		private void AddLike(List<string> ldapProps, string likeValue)
		{
			// Substring match: "a*b" becomes "*a\2ab*", so a '*' in the value is matched
			// literally, not as a wildcard.
			AddCondition(ldapProps, String.Format("*{0}*", EscapeValue(likeValue)));
		}

		private void AddEq(List<string> ldapProps, string value)
		{
			AddCondition(ldapProps, String.Format("{0}", EscapeValue(value)));
		}

		/// <summary>
		/// Replaces the five characters that RFC 4515 requires escaping with a backslash and their
		/// two-digit hex code, for example "(x)" becomes "\28x\29"; all other characters pass
		/// through unchanged.
		/// </summary>
		private static string EscapeValue(string value)
		{
			if (value == null)
			{
				return null;
			}

			var escaped = new StringBuilder();
			foreach (var character in value)
			{
				switch (character)
				{
					case '\\':
						escaped.Append("\\5c");
						break;
					case '*':
						escaped.Append("\\2a");
						break;
					case '(':
						escaped.Append("\\28");
						break;
					case ')':
						escaped.Append("\\29");
						break;
					case '\0':
						escaped.Append("\\00");
						break;
					default:
						escaped.Append(character);
						break;
				}
			}

			return escaped.ToString();
		}

		private void AddCondition(List<string> ldapProps, string value)
		{
			// Counted before the empty check, so a column mapped to no attribute names still
			// counts as found although it adds nothing.
			foundFiltersNumber++;
			
			if (ldapProps.Count == 0)
			{
				return;
			}

			// One attribute gives "(cn=*smith*)"; several give an inner OR such as
			// "(|(mail=*smith*)(uid=*smith*))".
			if (ldapProps.Count == 1)
			{
				filterBuilder.AppendFormat("({0}={1})", ldapProps[0], value);
			}
			else
			{
				filterBuilder.Append("(|");

				foreach (var eachProp in ldapProps)
				{
					filterBuilder.AppendFormat("({0}={1})", eachProp, value);
				}

				filterBuilder.Append(")");
			}
		}

		public string GetFilter()
		{
            // Example: two OrLike calls on unknown columns leave searched=2 and found=0, so the
            // result is null rather than an empty filter.
            if (searchedFiltersNumber > 0 && foundFiltersNumber == 0)
            {
                // no filter was found, all are unknown
                return null;
            }

            if (foundFiltersNumber == 0)
			{
				return "";
			}

			// A single term is returned as it stands. Two or more, for example "(sn=*a*)" and
			// "(givenName=*a*)", become "(|(sn=*a*)(givenName=*a*))".
			if (foundFiltersNumber == 1)
			{
				return filterBuilder.ToString();
			}
			// foundFiltersNumber > 1
			return String.Format("(|{0})", filterBuilder);
		}

        private List<string> GetLdapProps(string columnName)
        {
            LdapProperty ldapProperty;
            // Whether the match ignores case depends on the comparer of the dictionary passed to
            // the constructor; a null column name throws ArgumentNullException.
            if (availableColumns.TryGetValue(columnName, out ldapProperty))
            {
                return ldapProperty.Names;
            }

            return null;
        }
	}
}
