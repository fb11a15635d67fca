/*
 * Taxed IPI group exposing CstIPI with the base percentage, rate, value and base; the four
 * decimals match IIPITributado, so one set of public properties can satisfy both interfaces.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI
{
    public interface IGrupoIpiTributado
    {
        ICSTIPI CstIPI { get; }
        decimal PercentualBaseCalculo { get; }
        decimal PercentualIpi { get; }
        decimal Valor { get; }
        decimal ValorBaseCalculo { get; }
    }
}
