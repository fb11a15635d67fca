using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using Hiro;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Hiro
{
    /// <summary>
    /// A controller reached through the Hiro library: each subclass writes the way to reach it into
    /// the library's settings. No other call of the library is in the source, so the exchange with
    /// the controller is not written and the communication calls are those of ConcentradorDefault.
    /// </summary>
    public abstract class HiroDefault : ConcentradorDefault
    {
        protected readonly HiroDll hiroDll = new HiroDll();

        protected HiroDefault(IConcentradorComunicacao comunicacao) : base(comunicacao)
        {
        }
    }
}
