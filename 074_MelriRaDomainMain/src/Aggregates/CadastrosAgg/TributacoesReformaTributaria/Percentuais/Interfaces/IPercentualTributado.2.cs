/*
 * Reform taxed contract: adds the base percentage and the IBS and CBS rates and values to
 * IPercentualReformaTributaria and the progressive ICMS percentage.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces
{
    public partial interface IPercentualTributado : IPercentualReformaTributaria, IPercentualIcmsProgressivo
    {
        decimal PercentualBaseCalculo { get; }

        decimal AliquotaIbs { get; }

        decimal ValorIbs { get; }

        decimal AliquotaCbs { get; }

        decimal ValorCbs { get; }
    }
}
