/*
 * Runs FirebirdContext against a real Firebird database that each test instance creates with three
 * tables and drops on Dispose. One test builds a SqlSelect with two left joins and a filter, runs
 * it, and folds the flat joined rows into Pedido objects with a MapperProjection. The other test
 * checks the plain query helpers for a maximum, a first value, and rows returned as dictionaries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using FirebirdSql.Data.FirebirdClient;
using TalriBex.Dapper.Framework.Context.Firebird;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.Dapper.Framework.SqlBuilder.SqlFilter;
using Xunit;

namespace Suite.Tests.TalriBex
{
    /// <summary>
    /// Reads a Firebird database that the test makes on the local server (.ci/run installs and
    /// starts it). The SYSDBA password comes from ISC_PASSWORD or from Debian's SYSDBA.password.
    /// </summary>
    public class FirebirdContextTests : IDisposable
    {
        private readonly string _connectionString;

        public FirebirdContextTests()
        {
            // xUnit builds a new instance for each test, so each test gets its own database file
            // named by a fresh GUID.
            _connectionString = new FbConnectionStringBuilder
            {
                DataSource = "localhost",
                Database = Path.Combine(Path.GetTempPath(), $"talribex-{Guid.NewGuid():N}.fdb"),
                UserID = "SYSDBA",
                Password = SenhaSysdba(),
                Charset = "UTF8"
            }.ToString();

            FbConnection.CreateDatabase(_connectionString, overwrite: true);
            using (var conexao = new FbConnection(_connectionString))
            {
                conexao.Open();
                foreach (var sql in new[]
                         {
                             "create table Cliente (Id integer not null primary key, Nome varchar(40), Situacao integer)",
                             "create table Pedido (Id integer not null primary key, ClienteId integer, Valor numeric(15,2))",
                             "create table ItemPedido (Id integer not null primary key, PedidoId integer, Descricao varchar(40))"
                         })
                    new FbCommand(sql, conexao).ExecuteNonQuery();
            }
        }

        public void Dispose()
        {
            // Pooled connections stay attached after use, so they are cleared first to let
            // DropDatabase remove a database that no connection still holds open.
            FbConnection.ClearAllPools();
            FbConnection.DropDatabase(_connectionString);
        }

        [Fact]
        public async Task A_select_with_joins_and_a_filter_is_read_into_objects_through_the_mapper()
        {
            var context = new FirebirdContext(_connectionString);
            await context.ExecuteAsync("insert into Cliente values (1, 'Ana', 1)");
            await context.ExecuteAsync("insert into Pedido values (10, 1, 25.50)");
            // Pedido 11 points at a client that does not exist, so its left-joined Cliente comes
            // back empty. Pedido 12 is left out by the Id <= 11 filter.
            await context.ExecuteAsync("insert into Pedido values (11, 7, 3)");
            await context.ExecuteAsync("insert into Pedido values (12, 1, 9)");
            // Pedido 10 has two items, which gives two joined rows for that order; the mapper
            // folds them back into one Pedido.
            await context.ExecuteAsync("insert into ItemPedido values (100, 10, 'Caneta')");
            await context.ExecuteAsync("insert into ItemPedido values (101, 10, 'Lapis')");

            var select = new SqlSelect<Pedido>()
                .LeftJoin<Pedido, Cliente>((pe, cli) => pe.ClienteId == cli.Id)
                .LeftJoin<Pedido, ItemPedido>((pe, item) => pe.Id == item.PedidoId)
                .Where(new SqlFilter<Pedido>(ImmutableList<ISqlFilterItem>.Empty)
                           .From<int>(x => x.Id, null).LessThanOrEqual(11));

            var pedidos = (await context.QueryAsync(select, new MapperProjectionPedido())).OrderBy(p => p.Id).ToList();

            Assert.Equal(new[] { 10, 11 }, pedidos.Select(p => p.Id));
            Assert.Equal(25.50m, pedidos[0].Valor);
            Assert.Equal(Situacao.Ativo, pedidos[0].Cliente.Situacao);
            Assert.Equal(new[] { "Caneta", "Lapis" }, pedidos[0].Itens.Select(i => i.Descricao).OrderBy(d => d));
            Assert.Null(pedidos[1].Cliente);
            Assert.Empty(pedidos[1].Itens);
        }

        [Fact]
        public async Task Plain_queries_give_the_first_row_every_row_as_a_dictionary_and_a_maximum()
        {
            var context = new FirebirdContext(_connectionString);
            // coalesce turns the maximum of the empty table into 0 instead of null.
            Assert.Equal(0, await context.QueryMaxAsync("select coalesce(max(id), 0) from Cliente"));

            await context.ExecuteAsync("insert into Cliente values (3, 'Bia', 2)");
            await context.ExecuteAsync("insert into Cliente values (4, 'Caio', 1)");

            Assert.Equal(4, await context.QueryMaxAsync("select coalesce(max(id), 0) from Cliente"));
            // QueryAsync<string> gives the first row's value, which here is Bia with Id 3.
            Assert.Equal("Bia", await context.QueryAsync<string>("select Nome from Cliente order by Id"));
            var linhas = (await context.QueryManyAsync<object>("select Id, Nome from Cliente order by Id")).Select(l => l as IDictionary<string, object>).ToList();
            // Firebird upper-cases unquoted column names, so the dictionary key is NOME, not Nome.
            Assert.Equal("Caio", linhas[1]["NOME"]);
        }

        /// <summary>
        /// Each object[] holds one joined row in the select's type order: Pedido, Cliente,
        /// ItemPedido. Rows are grouped by order Id, and the first row of each group supplies the
        /// Pedido and its Cliente. There, as turns a left-join miss into null. OfType keeps only
        /// real items, so an order without items gets an empty list.
        /// </summary>
        private class MapperProjectionPedido : MapperProjection<Pedido>
        {
            public override IEnumerable<Pedido> Map(IEnumerable<object[]> allObjs)
                => allObjs.GroupBy(linha => ((Pedido)linha[0]).Id).Select(linhas =>
                {
                    var pedido = (Pedido)linhas.First()[0];
                    pedido.Cliente = linhas.First()[1] as Cliente;
                    pedido.Itens = linhas.Select(linha => linha[2]).OfType<ItemPedido>().ToList();
                    return pedido;
                }).ToList();
        }

        /// <summary>
        /// Takes ISC_PASSWORD from the environment first. Only when that is empty does it read the
        /// file, capturing the text after ISC_PASSWORD=, skipping an opening quote and stopping at
        /// a quote or the line end. It gives null or empty when neither source has a password.
        /// </summary>
        private static string SenhaSysdba()
        {
            var senha = Environment.GetEnvironmentVariable("ISC_PASSWORD");
            const string arquivo = "/etc/firebird/3.0/SYSDBA.password";

            if (string.IsNullOrEmpty(senha) && File.Exists(arquivo))
                senha = Regex.Match(File.ReadAllText(arquivo), "ISC_PASSWORD=\"?([^\"\\r\\n]*)").Groups[1].Value;

            return senha;
        }
    }
}
