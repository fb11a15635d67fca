/*
 * Decimal setting derived from the Tipos Decimal type, with only a parameterless constructor, so
 * each instance starts at 0 with one fixed label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class PercentualLimiteValorUtilizacaoCashBack : Decimal
    {
        public PercentualLimiteValorUtilizacaoCashBack() : base(0, "Percentual limite de valor de utilização de cash back no fechamento da venda", false)
        {
        }
    }
}
