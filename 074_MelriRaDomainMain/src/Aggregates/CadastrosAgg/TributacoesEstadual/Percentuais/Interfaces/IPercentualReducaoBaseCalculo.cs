/*
 * State base-reduction percentage, separate from the reform namespace's
 * IPercentualReducaoBaseCalculo of the same name.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualReducaoBaseCalculo
    {
        decimal PercentualReducaoBaseCalculo { get; }
    }
}
