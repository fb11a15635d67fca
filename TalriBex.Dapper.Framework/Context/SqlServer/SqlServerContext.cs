using System.Data.Common;
using System.Data.SqlClient;

namespace TalriBex.Dapper.Framework.Context.SqlServer
{
    /// <summary>
    /// Context over a SQL Server database, reached through System.Data.SqlClient.
    /// </summary>
    public class SqlServerContext : DapperContext
    {
        public SqlServerContext(string connectionString) : base(connectionString)
        {
        }

        protected override DbConnection CriarConexao() => new SqlConnection(ConnectionString);
    }
}
