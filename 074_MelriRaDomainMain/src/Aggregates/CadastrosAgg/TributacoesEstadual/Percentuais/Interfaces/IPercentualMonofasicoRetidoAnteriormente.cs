
/*
 * Previously retained AdRem rate, value and quantity; unlike the Retido and Diferido variants it
 * does not inherit IPercentualMonofasico, so QuantidadeTributada is not part of this contract.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces
{
    public interface IPercentualMonofasicoRetidoAnteriormente : IPercentualDigitado, IPercentual
    {
        decimal PercentualAdRemRetidoAnteriormente { get; }

        decimal ValorAdRemRetidoAnteriormente { get; }

        decimal QuantidadeTributadaRetidaAnteriormente { get; }
    }
}
