
/*
 * Deferred monofásico variant that adds an operation value, a deferral percentage and a deferred
 * value; listing IPercentualDigitado and IPercentual again adds nothing beyond what
 * IPercentualMonofasico already brings.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualMonofasicoDiferido : IPercentualMonofasico, IPercentualDigitado, IPercentual
    {
        decimal ValorIcmsMonoOp { get; }
        decimal PercentualDiferimento { get; }
        decimal ValorIcmsMonoDif { get; }
    }
}
