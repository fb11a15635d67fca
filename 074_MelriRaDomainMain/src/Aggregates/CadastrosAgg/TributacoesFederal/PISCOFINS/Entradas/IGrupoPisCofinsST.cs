/*
 * Entry PIS/COFINS ST group with a percentage, value and base, but no CST code.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas
{
    public interface IGrupoPisCofinsST
    {
        decimal Percentual { get; }
        decimal Valor { get; }
        decimal ValorBaseCalculo { get; }
    }
}
