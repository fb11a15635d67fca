using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using Xunit;

namespace Suite.Tests.TalriBex
{
    public class MapperTests
    {
        [Fact]
        public void A_base_mapper_takes_its_objects_once_from_the_rows_and_attaches_matches_from_the_lists_handed_to_it()
        {
            var pedido = new Pedido { Id = 1, ClienteId = 5 };
            var linhas = new[]
            {
                new object[] { pedido, null, new ItemPedido { Id = 10, PedidoId = 1 } },
                new object[] { pedido, null, new ItemPedido { Id = 11, PedidoId = 1 } }
            };
            var itens = new List<ItemPedido> { new ItemPedido { Id = 10, PedidoId = 1 }, new ItemPedido { Id = 12, PedidoId = 2 } };
            var clientes = new[] { new Cliente { Id = 4 }, new Cliente { Id = 5, Nome = "Ana" } };

            var mapper = new MapperProjectionPedidoBase();
            var mapeado = mapper.Map(mapper.Get(linhas).Single(), itens, clientes);

            Assert.Equal(new[] { 10 }, mapeado.Itens.Select(i => i.Id));
            Assert.Equal("Ana", mapeado.Cliente.Nome);
            Assert.Null(linhas[0].To<Cliente>());
        }

        private class MapperProjectionPedidoBase : MapperBaseProjection<Pedido>
        {
            public override IEnumerable<Pedido> Get(IEnumerable<object[]> allObjs)
                => allObjs.SelectMany(x => x).OfType<Pedido>().GroupBy(x => x.Id).Select(x => x.First()).ToList();

            public override Pedido Map(Pedido pedido, params object[] objects)
            {
                pedido.Itens = objects.ToAll<ItemPedido>(i => i.PedidoId == pedido.Id).ToList();
                pedido.Cliente = objects.To<Cliente>(c => c.Id == pedido.ClienteId);
                return pedido;
            }
        }
    }
}
