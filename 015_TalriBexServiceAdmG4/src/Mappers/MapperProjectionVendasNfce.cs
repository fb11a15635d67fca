/*
 * Fills each NFC-e sale with its product items and payment forms, using lookups keyed by the
 * sale's Sequencia, and changes the sales in place.
 */
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Mappers
{
    public class MapperProjectionVendasNfce
    {
        private readonly ILookup<int, IteVendas_Nfce> _itevendasnfce;
        private readonly ILookup<int, VendasNfce_FormasPag> _formasPagamento;

        public MapperProjectionVendasNfce(ILookup<int, IteVendas_Nfce> itevendasnfce, ILookup<int, VendasNfce_FormasPag> formasPagamento)
        {
            _itevendasnfce = itevendasnfce;
            _formasPagamento = formasPagamento;
        }

        public void Map(IEnumerable<Vendas_Nfce> vendasNfce)
        {
            foreach (var vendaNfce in vendasNfce)
            {
                // Only Sequencia is matched, with no model or series filter, and an unknown
                // Sequencia gives an empty list.
                vendaNfce.ItensProdutos = _itevendasnfce[vendaNfce.Sequencia].ToList();
                vendaNfce.FormasPagamento = _formasPagamento[vendaNfce.Sequencia].ToList();
            }
        }
    }
}
