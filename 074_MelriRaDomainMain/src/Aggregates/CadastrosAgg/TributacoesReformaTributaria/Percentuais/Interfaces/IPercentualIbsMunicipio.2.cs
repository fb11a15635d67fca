/*
 * Municipal IBS rate and value, read-only, in a partial interface.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public partial interface IPercentualIbsMunicipio
    {
        decimal AliquotaIbsMunicipio { get; }

        decimal ValorIbsMunicipio { get; }
    }
}
