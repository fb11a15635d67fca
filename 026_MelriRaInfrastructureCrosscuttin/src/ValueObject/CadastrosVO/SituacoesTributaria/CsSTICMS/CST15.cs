using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 15 of ICMS: Tributação monofásica própria e com responsabilidade pela retenção sobre
    /// combustíveis.
    /// </summary>
    public class CST15 : CSTICMS, ITributadoMonofasicaPropriaComResponsabilidadePelaRetencaoCombustiveis
    {
        public CST15() : base(15, "Tributação monofásica própria e com responsabilidade pela retenção sobre combustíveis", Tributacao.SubstituicaoTributaria, 202)
        {
        }
    }
}
