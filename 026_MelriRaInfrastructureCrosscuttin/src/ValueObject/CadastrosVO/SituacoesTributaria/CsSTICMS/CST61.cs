using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 61 of ICMS: Tributação monofásica sobre combustíveis cobrada anteriormente.
    /// </summary>
    public class CST61 : CSTICMS, ITributadoMonofasicaSobreCombustiveisCobradaAnteriormente
    {
        public CST61() : base(61, "Tributação monofásica sobre combustíveis cobrada anteriormente", Tributacao.SubstituicaoTributaria, 500)
        {
        }
    }
}
