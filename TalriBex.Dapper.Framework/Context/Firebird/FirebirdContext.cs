using System.Data.Common;
using FirebirdSql.Data.FirebirdClient;

namespace TalriBex.Dapper.Framework.Context.Firebird
{
    /// <summary>
    /// Context over a Firebird (or Interbase) database, reached through FirebirdClient.
    /// </summary>
    public class FirebirdContext : DapperContext
    {
        public FirebirdContext(string connectionString) : base(connectionString)
        {
        }

        protected override DbConnection CriarConexao() => new FbConnection(ConnectionString);
    }
}
