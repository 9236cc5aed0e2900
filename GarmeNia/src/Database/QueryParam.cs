namespace GarmeNia.Database
{
	/// <summary>
	/// Параметр запроса: имя поля и значение
	/// </summary>
	public class QueryParam
	{
		public string Name { get; private set; }

		public object Value { get; private set; }

		public QueryParam(string name, object value)
		{
			Name = name;
			Value = value;
		}
	}
}
