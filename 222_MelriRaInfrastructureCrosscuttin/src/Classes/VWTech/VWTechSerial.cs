using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VWTech
{
    /// <summary>
    /// A VWTech controller on a serial port, through the maker's library (VWTechDeclaracoes). The layout
    /// of the library's status and fueling records is not in the source, so the exchange is not
    /// written and the communication calls are those of ConcentradorDefault.
    /// </summary>
    public class VWTechSerial : ConcentradorDefault
    {
        public VWTechSerial(IConcentradorComunicacao comunicacao) : base(comunicacao)
        {
        }
    }
}
