using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTPISCOFINS.Saidas
{
    /// <summary>
    /// A CST of PIS and COFINS of an outgoing operation (01 to 49).
    /// </summary>
    public abstract class CSTPISCOFINSSaida : CSTPISCOFINS, ICSTPISCOFINSSaida
    {
        protected CSTPISCOFINSSaida()
        {
        }

        protected CSTPISCOFINSSaida(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
