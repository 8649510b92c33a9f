// Part of the Mono.Data.Sqlite stand-in: a named value bound into a command's SQL.
namespace Mono.Data.Sqlite
{
    public class SqliteParameter
    {
        public SqliteParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public string ParameterName { get; set; }

        public object Value { get; set; }
    }
}
