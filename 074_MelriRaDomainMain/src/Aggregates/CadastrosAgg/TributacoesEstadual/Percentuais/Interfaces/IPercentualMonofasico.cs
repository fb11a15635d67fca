
/*
 * Adds a taxed quantity and an AdRem rate and value on top of IPercentualDigitado and IPercentual.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualMonofasico : IPercentualDigitado, IPercentual
    {
        decimal QuantidadeTributada { get; }

        decimal PercentualAdRem { get; }

        decimal ValorAdRem { get; }
    }
}
