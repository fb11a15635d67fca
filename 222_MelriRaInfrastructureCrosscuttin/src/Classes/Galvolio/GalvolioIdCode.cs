using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio
{
    /// <summary>
    /// A Galvolio controller in IdCode mode, addressed by MAB (ConcentradorConfiguracaoMab), through the maker's control (GalvolioDeclaracoes). The
    /// meaning of the control's state codes and date and time fields is not in the source, so the
    /// exchange is not written and the communication calls are those of ConcentradorDefault.
    /// </summary>
    public class GalvolioIdCode : ConcentradorDefault
    {
        public GalvolioIdCode(IConcentradorComunicacao comunicacao) : base(comunicacao)
        {
        }
    }
}
