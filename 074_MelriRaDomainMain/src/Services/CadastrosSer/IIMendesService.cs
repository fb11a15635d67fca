/*
 * Returns an ApiIMendesService for a company id; PreencherRepositorios hands the service the
 * server-configuration read repository.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;

namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    public interface IIMendesService
    {
        ApiIMendesService GetApi(string idEmpresa);
        void PreencherRepositorios(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead);
    }
}
