using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    /// <summary>
    /// A CompanyTec controller, reached through the port its subclass opens. The controller's
    /// command set is not in the source, so the exchange is not written and the communication
    /// calls are those of ConcentradorDefault.
    /// </summary>
    public abstract class CompanyTecDefault : ConcentradorDefault
    {
        protected CompanyTecDefault(IConcentradorComunicacao comunicacao) : base(comunicacao)
        {
        }

        protected ICompanyTecPorta Porta { get; set; }
    }
}
