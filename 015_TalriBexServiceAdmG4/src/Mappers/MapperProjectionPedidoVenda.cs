/*
 * Fills ItensProdutos in place on sales orders that are already loaded, using item rows grouped by
 * order Id. Only items with a non-empty Codigo are kept.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionPedidoVenda
    {
        private readonly ILookup<int, ProPedVenda> _propedvenda;

        public MapperProjectionPedidoVenda(ILookup<int, ProPedVenda> propedvenda)
        {
            _propedvenda = propedvenda;
        }

        public void Map(IEnumerable<PedVenda> pedidosVendas)
        {
            foreach (var pedidoVenda in pedidosVendas)
            {
                // Orders without item rows receive an empty list, since the lookup yields an empty
                // sequence for a missing key.
                pedidoVenda.ItensProdutos = _propedvenda[pedidoVenda.Id].Where(p => p.Codigo.IsNotNullOrEmpty()).ToList();
            }
        }
    }
}
