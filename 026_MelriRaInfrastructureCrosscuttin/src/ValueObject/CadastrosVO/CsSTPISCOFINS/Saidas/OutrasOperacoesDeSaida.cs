using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// CST 49 of PIS and COFINS: Outras operações de saída.
    /// </summary>
    public class OutrasOperacoesDeSaida : CSTPISCOFINSSaida, ICSTPISCOFINSOutras
    {
        public OutrasOperacoesDeSaida() : base(49, "Outras operações de saída")
        {
        }
    }
}
