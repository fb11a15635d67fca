using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 30 of ICMS: Isenta ou não tributada e com cobrança do ICMS por substituição tributária.
    /// </summary>
    public class CST30 : CSTICMS, ISubstituicaoTributaria
    {
        public CST30() : base(30, "Isenta ou não tributada e com cobrança do ICMS por substituição tributária", Tributacao.SubstituicaoTributaria, 203)
        {
        }
    }
}
