/*
 * ComboBox setting with just a parameterless constructor, which calls base() and then
 * PopularTodasOrganizacoes with this instance.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TiposLimiteValorCashback : ComboBox
    {
        public TiposLimiteValorCashback() : base()
        {
            PopularTodasOrganizacoes(this);
        }
    }
}
