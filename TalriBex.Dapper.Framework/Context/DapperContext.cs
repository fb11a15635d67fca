using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Dapper.Framework.SqlBuilder;

namespace TalriBex.Dapper.Framework.Context
{
    /// <summary>
    /// Reads a source database through Dapper. Every call opens its own connection and closes it
    /// when done, so one context may serve several services at once.
    /// </summary>
    public abstract class DapperContext
    {
        protected DapperContext(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; }

        protected abstract DbConnection CriarConexao();

        /// <summary>
        /// Runs the select with its joins; each row comes as one object per table, in the order the
        /// tables were joined, and the mapper turns the rows into T. splitOn names the first column
        /// of each joined table in the row.
        /// </summary>
        public async Task<IEnumerable<T>> QueryAsync<T>(SqlSelect<T> sqlSelect, MapperProjection<T> mapper, string splitOn = "Id")
        {
            using (var conexao = CriarConexao())
            {
                var linhas = await conexao.QueryAsync<object[]>(sqlSelect.CommandText, sqlSelect.Tipos.ToArray(), objetos => objetos,
                                                                 sqlSelect.Parametros, splitOn: splitOn);

                return mapper.Map(linhas.ToList());
            }
        }

        /// <summary>
        /// The first row of the query, or the default of T when there is none.
        /// </summary>
        public async Task<T> QueryAsync<T>(string sql)
        {
            using (var conexao = CriarConexao())
                return await conexao.QueryFirstOrDefaultAsync<T>(sql);
        }

        /// <summary>
        /// Every row of the query; with object or dynamic as T each row is a dictionary of column
        /// name to value.
        /// </summary>
        public async Task<IEnumerable<T>> QueryManyAsync<T>(string sql)
        {
            using (var conexao = CriarConexao())
                return (await conexao.QueryAsync<T>(sql)).ToList();
        }

        /// <summary>
        /// The single value of a query such as "select coalesce(max(id), 0) from ...".
        /// </summary>
        public async Task<int> QueryMaxAsync(string sql)
        {
            using (var conexao = CriarConexao())
                return await conexao.ExecuteScalarAsync<int>(sql);
        }

        public async Task<int> ExecuteAsync(string sql)
        {
            using (var conexao = CriarConexao())
                return await conexao.ExecuteAsync(sql);
        }
    }
}
