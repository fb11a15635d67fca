
/*
 * Retained monofásico variant that extends IPercentualMonofasico with a retained AdRem rate, a
 * retained value and a retained quantity, all read-only.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualMonofasicoRetido : IPercentualMonofasico, IPercentualDigitado, IPercentual
    {
        decimal PercentualAdRemRetido { get; }

        decimal ValorAdRemRetido { get; }

        decimal QuantidadeTributadaRetida { get; }
    }
}
