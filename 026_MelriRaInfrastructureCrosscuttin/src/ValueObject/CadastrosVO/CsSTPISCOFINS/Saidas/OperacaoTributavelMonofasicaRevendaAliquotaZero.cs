using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 04 of PIS and COFINS: Operação tributável monofásica - revenda a alíquota zero.
    /// </summary>
    public class OperacaoTributavelMonofasicaRevendaAliquotaZero : CSTPISCOFINSSaida, ICSTPISCOFINSNaoTributadoComNaturezaReceita
    {
        public OperacaoTributavelMonofasicaRevendaAliquotaZero() : base(4, "Operação tributável monofásica - revenda a alíquota zero")
        {
        }
    }
}
