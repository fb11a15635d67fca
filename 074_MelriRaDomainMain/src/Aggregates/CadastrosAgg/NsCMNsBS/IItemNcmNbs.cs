/*
 * Read-only item shape that pairs a decimal Total and an IndicadorOperacaoConsumidorFinal with two
 * percentage interfaces, one for state taxation and one for the tax reform.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS
{
    public interface IItemNcmNbs
    {
        IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal { get; }
        decimal Total { get; }
        IPercentual Percentual { get; }
        IPercentualReformaTributaria PercentualReformaTributaria { get; }
    }
}
