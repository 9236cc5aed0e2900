/*
 * Holds one titled time interval and builds it from a small JSON-like text, a DateTime range, or
 * nothing. The static parser turns flat key/value text into a case-insensitive dictionary that the
 * string constructor reads from. ToString writes the period back out as JSON with plain date-time
 * text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using GarmeNia.Settings.Attributes;
using System.Runtime.Serialization;

namespace EltaTor.ConfigGenerator
{
    [ConfigClass]
    [DataContract]
    public class TimePeriod
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public DateTime Start { get; set; }

        [DataMember]
        public DateTime End { get; set; }

        [DataMember]
        public string Title { get; set; }

        public TimePeriod()
        {
        }

        public TimePeriod(string json_string)
        {
            // Throws if the text lacks any of the four keys or a value can't be converted;
            // Convert.ToDateTime passes a DateTime through and parses a string.
            var values = GetValuesFromJSONString(json_string);

            Id = Convert.ToString(values["id"]);
            Start = Convert.ToDateTime(values["start"]);
            End = Convert.ToDateTime(values["end"]);
            Title = Convert.ToString(values["title"]);
        }

        public TimePeriod(string id, DateTime start, DateTime end, string title)
        {
            Id = id;
            Start = start;
            End = end;
            Title = title;
        }

        public static Dictionary<string, object> GetValuesFromJSONString(string json_string)
        {
            Dictionary<string, object> result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

            // Splitting on quotes, braces, commas, the quote-colon pair and the escaped slash
            // leaves keys and values alternating, e.g. {"id":"a1","start":"\/Date(1000)\/"} gives
            // id, a1, start, Date(1000).
            var split_values = json_string.Split(new[] { "\":", ",", "{", "}", "\"", @"\/" }, StringSplitOptions.RemoveEmptyEntries);

            // Reads pieces in pairs, so an odd count makes the last i + 1 read throw, and a
            // repeated key (case ignored) makes Add throw.
            for (int i = 0; i < split_values.Length; i = i + 2)
            {
                if (split_values[i + 1].StartsWith("Date(") && split_values[i + 1].EndsWith(")"))
                {
                    // Strips "Date(" and ")" and counts the rest as milliseconds from 1970-01-01,
                    // so Date(1000) becomes 00:00:01 on that day.
                    result.Add(split_values[i], new DateTime(1970, 1, 1).AddMilliseconds(Convert.ToInt64(split_values[i + 1].Substring(5, split_values[i + 1].Length - 6))));
                }
                else
                {
                    result.Add(split_values[i], split_values[i + 1]);
                }
            }

            return result;
        }

        public static string GetRecordingPeriodString(DateTime date)
        {
            // Gives weekday and zero-padded time, e.g. Monday 9:05 becomes "Monday 09:05".
            return string.Format("{0} {1}:{2}", date.DayOfWeek, date.Hour.ToString("D2"), date.Minute.ToString("D2"));
        }

        public override string ToString()
        {
            string result = JsonConvert.SerializeObject(this, Formatting.None, new JsonConverter[] { new IsoDateTimeConverter() { DateTimeFormat = "yyyy-MM-dd HH:mm:ss" } });

            return result;
        }
    }
}
