/*
 * Holds the destination-state poverty-fund percentage for a sale item, converted to decimal from
 * the sale record's PfCpUfDest value.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes
{
    public class ItemIcmsUfDestino
    {
        public ItemIcmsUfDestino(IteVendas iteVenda)
        {
            PercentualCombatePobrezaUfDestino = iteVenda.PfCpUfDest.ToDecimal();
        }
        public decimal PercentualCombatePobrezaUfDestino { get; }
    }
}
