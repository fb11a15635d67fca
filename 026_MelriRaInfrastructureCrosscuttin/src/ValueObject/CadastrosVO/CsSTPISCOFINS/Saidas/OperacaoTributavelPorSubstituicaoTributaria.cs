using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 05 of PIS and COFINS: Operação tributável por substituição tributária.
    /// </summary>
    public class OperacaoTributavelPorSubstituicaoTributaria : CSTPISCOFINSSaida, ICSTPISCOFINSSubstituicaoTributariaComNaturezaReceita
    {
        public OperacaoTributavelPorSubstituicaoTributaria() : base(5, "Operação tributável por substituição tributária")
        {
        }
    }
}
