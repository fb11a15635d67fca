using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria.CsSTICMS
{
    /// <summary>
    /// CST 20 of ICMS: Com redução de base de cálculo.
    /// </summary>
    public class CST20 : CSTICMS, ITributadoComReducaoBaseCalculo
    {
        public CST20() : base(20, "Com redução de base de cálculo", Tributacao.Aliquota, 102)
        {
        }
    }
}
