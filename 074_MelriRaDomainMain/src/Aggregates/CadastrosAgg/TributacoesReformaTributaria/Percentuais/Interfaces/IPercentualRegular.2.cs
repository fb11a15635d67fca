/*
 * Regular IBS, municipal IBS and CBS values, read-only, in a partial interface.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public partial interface IPercentualRegular
    {

        decimal ValorIbsRegular { get; }

        decimal ValorIbsRegularMunicipio { get; }

        decimal ValorCbsRegular { get; }
    }
}
