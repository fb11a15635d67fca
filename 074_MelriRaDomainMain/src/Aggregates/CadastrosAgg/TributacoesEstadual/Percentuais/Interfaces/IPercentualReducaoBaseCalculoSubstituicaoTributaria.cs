/*
 * Exposes one read-only base-reduction percentage used for the substituição tributária base.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualReducaoBaseCalculoSubstituicaoTributaria
    {
        decimal PercentualReducaoBaseCalculoSt { get; }
    }
}
