using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 06 of PIS and COFINS: Operação tributável a alíquota zero.
    /// </summary>
    public class OperacaoTributavelAliquotaZero : CSTPISCOFINSSaida, ICSTPISCOFINSNaoTributadoComNaturezaReceita
    {
        public OperacaoTributavelAliquotaZero() : base(6, "Operação tributável a alíquota zero")
        {
        }
    }
}
