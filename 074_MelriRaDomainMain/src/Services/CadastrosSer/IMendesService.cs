/*
 * Hands out one ApiIMendesService per company id. The client is created on the first request,
 * using the matrix proxy read from server configuration, and cached in a thread-safe dictionary.
 * PreencherRepositorios must run before any unseen id is requested, because creating a client
 * reads the repository it sets.
 */
using System.Collections.Concurrent;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;

namespace MelriRa.Domain.Main.Services.CadastrosSer
{
    [DoNotVirtualize]
    public class IMendesService : IIMendesService
    {
        private readonly ConcurrentDictionary<string, ApiIMendesServiceEmpresa> _empresas;
        private IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;

        public IMendesService()
        {
            _empresas = new ConcurrentDictionary<string, ApiIMendesServiceEmpresa>();
        }
        public void PreencherRepositorios(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead)
        {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
        }
        /// <summary>
        /// A cached entry is returned as it is; otherwise a new client is built and stored. A null
        /// id throws from the dictionary lookup.
        /// </summary>
        public ApiIMendesService GetApi(string idEmpresa)
        {
            var empresa = ProcurarEmpresa(idEmpresa);
            if (empresa == null)
                return CriarEmpresa(idEmpresa);
            return empresa.Api;
        }
        private ApiIMendesServiceEmpresa ProcurarEmpresa(string id)
        {
            ApiIMendesServiceEmpresa empresa;
            _empresas.TryGetValue(id, out empresa);
            return empresa;
        }
        private ApiIMendesService CriarEmpresa(string id)
        {
            var api = new ApiIMendesService(_configuracaoServidorRepositoryRead.GetProxyMatriz());
            var empresa = new ApiIMendesServiceEmpresa(api);
            // If another thread stored this id first, TryAdd fails and this caller keeps its own
            // client, which is not cached.
            _empresas.TryAdd(id, empresa);
            return api;
        }
    }
}
