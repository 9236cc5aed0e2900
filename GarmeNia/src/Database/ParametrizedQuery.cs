using System.Collections.Generic;

namespace GarmeNia.Database
{
	/// <summary>
	/// Запрос с параметрами
	/// </summary>
	public class ParametrizedQuery
	{
		/// <summary>
		/// Параметры
		/// </summary>
		public List<QueryParam> QueryParams { get; private set; }

		/// <summary>
		/// Шаблон запроса. Используется для создания запроса к MSSQL (с '?')
		/// </summary>
		public string QueryTemplate { get; private set; }

		public ParametrizedQuery(string queryTemplate, List<QueryParam> queryParams)
		{
			QueryTemplate = queryTemplate;
			QueryParams = queryParams;
			// A null list is replaced by an empty one, so QueryParams is never null.
			if (queryParams == null)
				QueryParams = new List<QueryParam>();
		}
	}
}
