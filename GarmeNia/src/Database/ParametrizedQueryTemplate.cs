using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GarmeNia.Database
{
	/// <summary>
	/// Шаблон запроса Api
	/// </summary>
    public class ParametrizedQueryTemplate
    {
		readonly List<String> availableFields;
		readonly List<Int32> sqlParamIndexes;

	    readonly String query;

		/// <summary>
		/// Конструктор 
		/// </summary>
		/// <param name="template">Шаблон, написанный в формате PrireRen API</param>
		/// <param name="availableFields">Список допустимых параметров в шаблоне</param>
		/// <param name="dataSource">Тип источника данных</param>
		public ParametrizedQueryTemplate(string template, List<String> availableFields, DataSourceType dataSource)
		{
			this.availableFields = availableFields;
			var t = template;

			sqlParamIndexes = new List<int>(16);

			// Quotes in {UID}, '{CallID}', callid = '{CallID}' and so on do not affect query, so just remove them
			var regex = new Regex(@"(')?\$(" + String.Join(@"\b|", availableFields) + @"\b)(')?", RegexOptions.IgnoreCase);
			t = regex.Replace(t, m => {
				// First find Group index
				var fieldIndex = -1;

				// The break leaves only the group loop. The outer loop continues, so if two fields
				// differ only by case, the later index wins.
				for (var i = 0; i < availableFields.Count; i++)
				foreach(var g in m.Groups)
					if (g.ToString().ToLower() == availableFields[i].ToLower())
					{
						fieldIndex = i;
						break;
					}

				if (fieldIndex == -1)
					return m.Value;  // not found? whatever, leave it as-is

				// MySQL and MSSQL get named "@Field" placeholders, and each field is recorded once
				// however often it appears. Other sources get positional '?', recorded once per
				// occurrence in order: "$A, $B, $A" gives indexes [0, 1, 0].
				if (dataSource == DataSourceType.MySQL || dataSource == DataSourceType.MSSQL)
				{
					// You can reference SQL param several times in query
					if (!sqlParamIndexes.Contains(fieldIndex))
						sqlParamIndexes.Add(fieldIndex);

					return "@" + availableFields[fieldIndex];
				}

				// Duplicate item
				sqlParamIndexes.Add(fieldIndex);

				return "?";

			}); // strip $s and quotes before dollars

            query = t;
        }

		/// <summary>
		/// Сгенерировать запрос
		/// </summary>
		/// <param name="sqlParams">Список параметров</param>
		/// <returns>Параметризованный запрос</returns>
        public ParametrizedQuery GenerateParametrizedQuery(List<object> sqlParams)
        {
	        // sqlParams is positional: one value per available field, in the same order as
	        // availableFields.
	        if (sqlParams.Count != availableFields.Count)
				throw new ArgumentException("SQL available fields and actual parameters count mismatch");

	        var queryParams = new List<QueryParam>();

			// Output follows placeholder order. For '?' sources, a repeated field yields a
			// repeated QueryParam.
			foreach (var index in sqlParamIndexes)
				queryParams.Add(new QueryParam(availableFields[index], sqlParams[index]));

	        return new ParametrizedQuery(query, queryParams);
        }
    }
}
