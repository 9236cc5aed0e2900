namespace GarmeNia.Database
{
	/// <summary>
	/// Описание соединения с БД
	/// </summary>
	public class DbConnectionInfo
	{
		/// <summary>
		/// Тип источника данных
		/// </summary>
		public DataSourceType DataSource { get; private set; }

		/// <summary>
		/// Строка соединения
		/// </summary>
		public string ConnectionString { get; private set; }

		/// <summary>
		/// Язык запросов
		/// </summary>
		public SqlLanguage Language { get; private set; }

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="dataSource">Тип источника данных</param>
		/// <param name="connectionString">Строка подключения</param>
		public DbConnectionInfo(DataSourceType dataSource, string connectionString)
		{
			DataSource = dataSource;
			ConnectionString = connectionString;
			// RecognizeLanguage reads ConnectionString, so it must run after that property is
			// assigned.
			RecognizeLanguage();
		}

		/// <summary>
		/// Определить язык запросов по строке подключения
		/// </summary>
		private void RecognizeLanguage()
		{
			// connectionString must not be null: ToLowerInvariant on null throws
			// NullReferenceException, so construction fails.
			var connStrLower = ConnectionString.ToLowerInvariant();
			// An explicit MySQL or MSSQL source type wins over the connection string. Only other
			// source types are guessed from the text. SQL Server markers are checked first, so a
			// string containing both "sql server" and "mysql" gives MsSql.
			if (DataSource == DataSourceType.MySQL)
				Language = SqlLanguage.MySql;
			else if (DataSource == DataSourceType.MSSQL)
				Language = SqlLanguage.MsSql;

			else if (connStrLower.Contains("sqlncli")
				|| connStrLower.Contains("sql native client")
				|| connStrLower.Contains("sql server") 
				|| connStrLower.Contains("sqloledb"))
				Language = SqlLanguage.MsSql;

			else if (connStrLower.Contains("mysqlprov")
				|| connStrLower.Contains("mysql odbc")
				|| connStrLower.Contains("mysql"))
				Language = SqlLanguage.MySql;

			else 
				Language = SqlLanguage.Unknown;
		}
	}
}
