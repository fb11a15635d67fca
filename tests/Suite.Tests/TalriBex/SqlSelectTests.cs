/*
 * Checks the SQL text that SqlSelect builds, without any database. Joins take their aliases from
 * the lambda parameter names, and filter and join values go out as numbered parameters. Init gives
 * a copy that a Where can change without touching the template.
 */
using System.Linq;
using TalriBex.Dapper.Framework.SqlBuilder;
using TalriBex.Dapper.Framework.SqlBuilder.SqlFilter;
using Xunit;

namespace Suite.Tests.TalriBex
{
    public class SqlSelectTests
    {
        [Fact]
        public void Joins_alias_tables_by_lambda_parameter_and_filters_send_values_as_parameters()
        {
            // The root table keeps its own name, Pedido, while the joined tables take the aliases
            // cli and item from the lambda parameters. The filter items are given the alias to
            // match.
            var select = new SqlSelect<Pedido>()
                .LeftJoin<Pedido, Cliente>((pe, cli) => pe.ClienteId == cli.Id)
                .LeftJoin<Pedido, ItemPedido>((pe, item) => pe.Id == item.PedidoId)
                .Where(new SqlFilter<Pedido>(ImmutableList<ISqlFilterItem>.Empty)
                           .From<int>(x => x.Id, null).GreaterThanOrEqual(10)
                           .And<Cliente, string>(x => x.Nome, new SqlAlias("cli")).NotEqualTo("x' or 1=1 --")
                           .And<ItemPedido, int>(x => x.Id, new SqlAlias("item")).IsNotNull());

            Assert.Equal("select Pedido.*, cli.*, item.* from Pedido"
                         + " left join Cliente cli on Pedido.ClienteId = cli.Id"
                         + " left join ItemPedido item on Pedido.Id = item.PedidoId"
                         + " where Pedido.Id >= @p0 and cli.Nome <> @p1 and item.Id is not null", select.CommandText);
            // The quote-laden text stays a parameter value and never enters the SQL. IsNotNull
            // adds no parameter, so only two are sent.
            Assert.Equal(new object[] { 10, "x' or 1=1 --" }, select.Parametros.Values.ToArray());
            Assert.Equal(new[] { typeof(Pedido), typeof(Cliente), typeof(ItemPedido) }, select.Tipos);
        }

        [Fact]
        public void Join_conditions_on_values_take_parameters_enums_as_numbers_and_null_as_is_null()
        {
            // The string argument replaces the root table name, so the columns read pedidos.*. An
            // enum compared to a constant is sent as its number, a comparison with null becomes is
            // null, and a join with two conditions is put in parentheses.
            var select = new SqlSelect<Pedido>("pedidos")
                .LeftJoin<Cliente>(cli => cli.Situacao == Situacao.Bloqueado)
                .LeftJoin<Pedido, Cliente, ItemPedido>((pe, cli, item) => pe.Id == item.PedidoId && cli.Nome == null);

            Assert.Equal("select pedidos.*, cli.*, item.* from pedidos"
                         + " left join Cliente cli on cli.Situacao = @p0"
                         + " left join ItemPedido item on (pedidos.Id = item.PedidoId and cli.Nome is null)", select.CommandText);
            Assert.Equal(new object[] { 2 }, select.Parametros.Values.ToArray());
        }

        [Fact]
        public void Init_copies_the_template_so_a_where_leaves_it_unchanged()
        {
            var template = new SqlSelect<Pedido>().InnerJoin<Pedido, Cliente>((pe, cli) => pe.ClienteId == cli.Id);

            var filtrado = template.Init().Where(new SqlFilter<Pedido>(ImmutableList<ISqlFilterItem>.Empty).From<int>(x => x.Id, null).LessThanOrEqual(5));

            Assert.Equal("select Pedido.*, cli.* from Pedido inner join Cliente cli on Pedido.ClienteId = cli.Id", template.CommandText);
            Assert.EndsWith(" where Pedido.Id <= @p0", filtrado.CommandText);
            Assert.Empty(template.Parametros);
        }

        [Fact]
        public void A_join_naming_a_table_outside_the_select_is_refused()
        {
            var select = new SqlSelect<Pedido>();

            // The select holds only Pedido, and neither Cliente nor ItemPedido is in it yet, so
            // this join is refused.
            Assert.Throws<System.ArgumentException>(() => select.LeftJoin<Cliente, ItemPedido>((cli, item) => cli.Id == item.PedidoId));
        }
    }
}
