/*
 * Configuration contracts. The generic service saves any settings object and reads one back as a
 * class with a parameterless constructor. The client variant adds SalvarIp and a typed
 * ConfiguracaoClient read.
 */
using MelriRa.Infrastructure.Crosscutting.Config;

namespace MelriRa.Infrastructure.Crosscutting.Interfaces
{
    public interface IConfiguracaoClientService : IConfiguracaoService
    {
        void SalvarIp(string ip);
        ConfiguracaoClient ObterConfiguracao();
    }

    public interface IConfiguracaoService
    {
        void Salvar<T>(T configuracao);

        T ObterConfiguracao<T>() where T : class, new();
    }
}
