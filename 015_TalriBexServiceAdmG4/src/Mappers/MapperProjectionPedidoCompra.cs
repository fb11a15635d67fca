/*
 * Fills ItensProdutos in place on purchase orders that are already loaded, using item rows grouped
 * by order Id. Only items whose unit value is at least 0.01 are kept.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionPedidoCompra
    {
        private readonly ILookup<int, ProPedCompra> _propedcompra;

        public MapperProjectionPedidoCompra(ILookup<int, ProPedCompra> propedcompra)
        {
            _propedcompra = propedcompra;
        }

        public void Map(IEnumerable<PedCompra> pedidosCompras)
        {
            foreach (var pedidoCompra in pedidosCompras)
            {
                // An order without item rows gets an empty list. A unit value of 0.009 is dropped
                // and one of 0.01 is kept.
                pedidoCompra.ItensProdutos = _propedcompra[pedidoCompra.Id].Where(p => p.Valor_Unitario.ToDecimal() >= 0.01M).ToList();
            }
        }
    }
}
