using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VWTech
{
    /// <summary>
    /// A VWTech controller on the network, through the maker's library (VWTechDeclaracoes). The layout
    /// of the library's status and fueling records is not in the source, so the exchange is not
    /// written and the communication calls are those of ConcentradorDefault.
    /// </summary>
    public class VWTechSocket : ConcentradorDefault
    {
        public VWTechSocket(IConcentradorComunicacao comunicacao) : base(comunicacao)
        {
        }
    }
}
