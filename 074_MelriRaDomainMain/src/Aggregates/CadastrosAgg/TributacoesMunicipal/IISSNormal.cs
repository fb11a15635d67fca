/*
 * Normal ISS figures: value, base, reduction amount, rate, base percentage and reduction
 * percentage; IISSRetido builds on this interface.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public interface IISSNormal
    {
        decimal ValorIss { get; }

        decimal ValorBaseCalculo { get; }

        decimal ValorReducaoBaseCalculo { get; }

        decimal Percentual { get; }

        decimal PercentualBaseCalculo { get; }

        decimal PercentualReducaoBaseCalculo { get; }
    }
}
