using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 53 of ICMS: Tributação monofásica sobre combustíveis com recolhimento diferido.
    /// </summary>
    public class CST53 : CSTICMS, ITributadoMonofasicaSobreCombustiveisRecolhimentoDiferido
    {
        public CST53() : base(53, "Tributação monofásica sobre combustíveis com recolhimento diferido", Tributacao.Aliquota, 900)
        {
        }
    }
}
