/*
 * Stores a client IP address in the client configuration: it reads the saved configuration through
 * the base service, updates it or creates a new one, and then saves it back.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Service
{
    public class ConfiguracaoClientService : ConfiguracaoService, IConfiguracaoClientService
    {
        public ConfiguracaoClientService(IEventPublisher eventPublisher) : base(eventPublisher)
        {
        }

        public void SalvarIp(string ip)
        {
            var configuracao = ObterConfiguracao<ConfiguracaoClient>();

            // ObterConfiguracao<T> falls back to a new instance when reading throws, so this
            // branch creates a configuration only if Read returns null; the value SetarIp returns
            // is what gets saved.
            configuracao = configuracao?.SetarIp(ip) ?? new ConfiguracaoClient(ip);
            Salvar(configuracao);
        }

        public ConfiguracaoClient ObterConfiguracao()
        {
            return ObterConfiguracao<ConfiguracaoClient>();
        }
    }
}
