using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Entradas
{
    /// <summary>
    /// A CST of PIS and COFINS of an incoming operation (50 to 99).
    /// </summary>
    public interface ICSTPISCOFINSEntrada : ICSTPISCOFINS
    {
    }
}
