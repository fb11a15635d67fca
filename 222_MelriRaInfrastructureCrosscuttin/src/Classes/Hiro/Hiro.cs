/*
 * Builds the Hiro concentrator driver that matches the first communication configuration. A
 * ConcentradorConfiguracaoCom gives HiroSerial and a ConcentradorConfiguracaoIp gives HiroSocket.
 * Any other type gives HiroUsb.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using HelperSwitch = MelriRa.Infrastructure.Crosscutting.Helper.HelperSwitch;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Hiro
{
    public class Hiro : IConcentradorMarcaFactory
    {
        public IConcentrador CriarConcentrador(IConcentradorComunicacao comunicacao)
        {
            IConcentrador concentrador = null;
            
            // Only the first configuration decides the driver, so a list that mixes serial and IP
            // settings still gets one driver, taken from its first entry.
            HelperSwitch.TypeSwitch.Do(comunicacao.Configuracoes.FirstOrDefault(),
                HelperSwitch.TypeSwitch.Case<ConcentradorConfiguracaoCom>(() =>
                {
                    concentrador = new HiroSerial(comunicacao);
                }),

                HelperSwitch.TypeSwitch.Case<ConcentradorConfiguracaoIp>(() =>
                {
                    concentrador = new HiroSocket(comunicacao);
                }),

                HelperSwitch.TypeSwitch.Default(() =>
                {
                    concentrador = new HiroUsb(comunicacao);
                })
            );

            return concentrador;
        }
    }
}
