/*
 * Converts the own-or-third-party production indicator enum into its domain model. The factory's
 * Criar receives only the enum member's description text, so that description is all that
 * distinguishes one value from another.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class IndicadorArredondamentoTruncamentoProjection
    {
        public static MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro.IndicadorProducaoPropriaTerceiro Morfar(this Models.Enums.ProdutoEServicoEmpresa.IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro)
        {
            return FluentFactory<IndicadorProducaoPropriaTerceiroFactory>
                .Init()
                .Criar(indicadorProducaoPropriaTerceiro.GetDescriptionEnum());
        }
    }
}
