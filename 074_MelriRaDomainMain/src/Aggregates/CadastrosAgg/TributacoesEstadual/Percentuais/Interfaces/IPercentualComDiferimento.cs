/*
 * Extends IPercentualReducaoBaseCalculo with deferral data: a deferral percentage, the deferred
 * value, the operation value and a benefit code.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualComDiferimento : IPercentualReducaoBaseCalculo
    {
        decimal PercentualDiferimento { get; }
        decimal ValorDiferido { get; }
        decimal ValorOperacao { get; }
        string CodigoBeneficioFiscal { get; }
    }
}
