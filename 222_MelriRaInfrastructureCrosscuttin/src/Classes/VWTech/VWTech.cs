using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Helper.HelperSwitch;
using HelperSwitch = MelriRa.Infrastructure.Crosscutting.Helper.HelperSwitch;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VWTech
{
    /// <summary>
    /// Classe VWTechFactory responsável por definir quais tipos (Atender operações de serial e socket) de comunicação um concentrador do tipo VWTech deve utilizar, utilizando o padrão Factory Method
    /// </summary>
    public class VWTech : IConcentradorMarcaFactory
    {
        /// <summary>
        /// Método para criar efetivamente a implementação concreta do concentrador da marca VWTech. Aplicação do padrão Factory Method
        /// </summary>
        /// <param name="comunicacao">Referência de configurações de comunicação com o concentrador</param>
        /// <returns></returns>
        public IConcentrador CriarConcentrador(IConcentradorComunicacao comunicacao)
        {
            // Stays null only if neither branch runs; TypeSwitch's Default is expected to cover
            // every other case.
            IConcentrador concentrador = null;

            // Only the first configuration decides the transport: ConcentradorConfiguracaoCom
            // gives serial, anything else (including null from an empty list) falls to socket.
            HelperSwitch.TypeSwitch.Do(comunicacao.Configuracoes.FirstOrDefault(),
                                       HelperSwitch.TypeSwitch.Case<ConcentradorConfiguracaoCom>(() => concentrador = new VWTechSerial(comunicacao)),
                                       HelperSwitch.TypeSwitch.Default(() => concentrador = new VWTechSocket(comunicacao)));

            return concentrador;
        }
    }
}
