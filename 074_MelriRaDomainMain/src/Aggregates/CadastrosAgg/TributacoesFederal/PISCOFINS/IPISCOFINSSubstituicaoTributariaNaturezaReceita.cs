/*
 * Combines IPISCOFINSSubstituicaoTributaria with value, rate and IPI-namespace base members and a
 * NaturezaReceita; the base interface brings in both ValorBaseCalculo and PercentualBaseCalculo.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.NaturezasReceita;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS
{
    public interface IPISCOFINSSubstituicaoTributariaNaturezaReceita : IPISCOFINSSubstituicaoTributaria,
                                                                       IValor, IAliquota, IValorBaseCalculo
    {       
        NaturezaReceita NaturezaReceita { get; }
    }
}
