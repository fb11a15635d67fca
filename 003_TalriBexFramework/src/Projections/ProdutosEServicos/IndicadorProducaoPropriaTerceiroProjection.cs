/*
 * Converts the rounding/truncation indicator enum into its domain model by passing the enum
 * member's description text to the factory's Criar. Criar receives nothing else, so members
 * sharing a description could not be told apart.
 */
using TalriBex.Framework.Helpers;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class IndicadorProducaoPropriaTerceiroProjection
    {
        public static MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento.IndicadorArredondamentoTruncamento Morfar(this Models.Enums.ProdutoEServicoEmpresa.IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento)
        {
            return FluentFactory<IndicadorArredondamentoTruncamentoFactory>
                .Init()
                .Criar(indicadorArredondamentoTruncamento.GetDescriptionEnum());
        }
    }
}
