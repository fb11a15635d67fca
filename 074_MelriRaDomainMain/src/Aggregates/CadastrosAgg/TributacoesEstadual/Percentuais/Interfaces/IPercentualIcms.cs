/*
 * Read-only ICMS percentage, inherited by IPercentualTributado and
 * IPercentualSubstituicaoTributaria.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualIcms
    {
        decimal PercentualIcms { get; }
    }
}
