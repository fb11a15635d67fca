/*
 * Builds a VLTech concentrator from a communication object, picking the implementation by the
 * runtime type of the first configuration entry.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VLTech
{
    using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Helper.HelperSwitch;
    using System.Linq;

    public class VLTech : IConcentradorMarcaFactory
    {
        public IConcentrador CriarConcentrador(IConcentradorComunicacao comunicacao)
        {
            IConcentrador concentrador = null;

            // Only the first configuration entry is examined.
            TypeSwitch.Do(comunicacao.Configuracoes.FirstOrDefault(),
                TypeSwitch.Case<ConcentradorConfiguracaoNaoNecessaria>(() => concentrador = new VLTechDefault(comunicacao)));

            // Stays null unless the case above matched.
            return concentrador;
        }
    }
}
