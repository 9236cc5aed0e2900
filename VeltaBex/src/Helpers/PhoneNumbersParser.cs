/*
 * Turns a comma-separated list such as "100, 102-104" into single entries, expanding each dash
 * range into every number between its ends. Parse returns false at the first bad entry, and by
 * then the out list may already hold entries from earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace VeltaBex.Helpers
{
    public class PhoneNumbersParser
    {
        private readonly bool _onlyDigits;

        public PhoneNumbersParser(bool onlyDigits)
        {
            _onlyDigits = onlyDigits;
        }

        public bool Parse(string numbersString, out IEnumerable<string> numbersList)
        {
            numbersList = new List<string>();

            if (string.IsNullOrEmpty(numbersString))
                return false;

            // Spaces and parentheses are removed everywhere, so "(06) 1" becomes "061" before the
            // split.
            numbersString = numbersString.Replace(" ", "");
            numbersString = numbersString.Replace("(", "");
            numbersString = numbersString.Replace(")", "");

            foreach (string str in numbersString.Split(','))
            {
                // Empty pieces from ",," or from a trailing comma are skipped rather than
                // rejected.
                if (string.IsNullOrEmpty(str))
                    continue;

                if (str.Contains("-"))
                {
                    // More than one dash, as in "1-2-3", fails here; an empty side, as in "-5",
                    // fails in long.Parse.
                    if (str.IndexOf("-", StringComparison.Ordinal) != str.LastIndexOf("-", StringComparison.Ordinal))
                        return false;

                    string[] parts = str.Split('-');
                    if (parts.Length != 2)
                        return false;

                    long rangeStart;
                    long rangeEnd;
                    try
                    {
                        rangeStart = long.Parse(parts[0]);
                        rangeEnd = long.Parse(parts[1]);
                    }
                    catch
                    {
                        return false;
                    }

                    if (rangeStart > rangeEnd)
                        return false;

                    // Each number is padded to the digit count of the range start, so "0098-0101"
                    // gives 0098 to 0101 and "8-12" gives 8 to 12 without padding; range entries
                    // skip the digits-only check.
                    long number = rangeStart;

                    do
                    {
                        ((List<string>)numbersList).Add(number.ToString("D" + parts[0].Length, CultureInfo.InvariantCulture));
                        ++number;

                    } while (number <= rangeEnd);
                }
                else
                {
                    if (string.IsNullOrEmpty(str))
                        return false;
                    // With onlyDigits set, any non-digit character such as "+" rejects the whole
                    // input.
                    if (_onlyDigits && !IsDigitsOnly(str))
                        return false;

                    ((List<string>)numbersList).Add(str);
                }
            }

            return true;
        }

        private bool IsDigitsOnly(string str)
        {
            foreach (char c in str)
            {
                if (c < '0' || c > '9')
                    return false;
            }

            return true;
        }
    }
}
