/*
 * Factory for CompanyTec concentrators that picks the transport class from the communication
 * settings: a serial implementation for a COM configuration, and a socket implementation for
 * anything else.
 */
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper.HelperSwitch;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec
{
    public class CompanyTec : IConcentradorMarcaFactory
    {
        public IConcentrador CriarConcentrador(IConcentradorComunicacao comunicacao)
        {
            IConcentrador concentrador = null;

            // Only the first configuration entry decides the transport, and later entries are
            // ignored here.
            var configuracao = comunicacao.Configuracoes.FirstOrDefault();
            TypeSwitch.Do(configuracao,
                TypeSwitch.Case<ConcentradorConfiguracaoCom>(() =>
                {
                    concentrador = new CompanyTecSerial(comunicacao);
                }),
                TypeSwitch.Default(() =>
                {
                    concentrador = new CompanyTecSocket(comunicacao);
                }));

            return concentrador;
        }
    }
}
