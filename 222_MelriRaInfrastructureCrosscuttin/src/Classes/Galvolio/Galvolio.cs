/*
 * Chooses which Galvolio concentrator to create from the communication's first configuration. A
 * ConcentradorConfiguracaoMaster yields GalvolioFcm, and any value handled by Default yields
 * GalvolioIdCode.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper.HelperSwitch;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperSwitch.TypeSwitch;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Galvolio
{
    public class Galvolio : IConcentradorMarcaFactory
    {
        public IConcentrador CriarConcentrador(IConcentradorComunicacao comunicacao)
        {
            // This is assigned by whichever case runs inside Do and then returned.
            IConcentrador concentrador = null;

            Do(comunicacao.Configuracoes.FirstOrDefault(),
                Case<ConcentradorConfiguracaoMaster>(() => { concentrador = new GalvolioFcm(comunicacao); }),
                Default(() => { concentrador = new GalvolioIdCode(comunicacao); })
            );

            return concentrador;
        }
    }
}
