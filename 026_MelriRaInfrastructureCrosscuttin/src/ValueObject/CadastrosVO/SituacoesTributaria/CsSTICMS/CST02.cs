using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 02 of ICMS: Tributação monofásica própria sobre combustíveis.
    /// </summary>
    public class CST02 : CSTICMS, ITributadoMonofasicaPropriaSobreCombustiveis
    {
        public CST02() : base(2, "Tributação monofásica própria sobre combustíveis", Tributacao.Aliquota, 102)
        {
        }
    }
}
