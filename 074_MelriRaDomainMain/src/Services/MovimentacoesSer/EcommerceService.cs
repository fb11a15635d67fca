/*
 * Keeps one ApiEcommerceServiceEmpresa per company id in a concurrent cache, building it on first
 * use from the company's e-commerce URL and token plus an optional proxy from the server settings.
 * PreencherRepositorios must run before any lookup that misses the cache, since building an entry
 * reads both repositories. SetarPollingAction and GetApi fill the cache on demand, IsMonitoring
 * only reads it, and Parar stops every cached service, empties the cache and drops the
 * repositories.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class EcommerceService : IEcommerceService
    {
        private IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Keyed by company id; an entry is added once by GetApi and removed only by Parar.
        /// </summary>
        private readonly ConcurrentDictionary<string, ApiEcommerceServiceEmpresa> _dicionario;

        public EcommerceService()
        {
            _dicionario = new ConcurrentDictionary<string, ApiEcommerceServiceEmpresa>();
        }

        public void PreencherRepositorios(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public void SetarPollingAction(Thread thread, string idEmpresa)
        {
            // GetApi is called only for its side effect of caching the entry, so the dictionary is
            // read again afterwards.
            var hasServicoEmpresa = _dicionario.TryGetValue(idEmpresa, out ApiEcommerceServiceEmpresa servicoEmpresa);

            if (!hasServicoEmpresa)
            {
                GetApi(idEmpresa);
                hasServicoEmpresa = _dicionario.TryGetValue(idEmpresa, out servicoEmpresa);
            }

            // Reached when the entry still isn't cached; the call then does nothing.
            if (!hasServicoEmpresa)
                return;

            servicoEmpresa.SetarPollingAction(thread);
        }

        /// <summary>
        /// Reads the flag of the already cached service; it never creates an entry.
        /// </summary>
        public bool IsMonitoring(string idEmpresa)
        {
            _dicionario.TryGetValue(idEmpresa, out ApiEcommerceServiceEmpresa servicoEmpresa);
            return servicoEmpresa.IsMonitoring;
        }

        public IApiEcommerce GetApi(string idEmpresa)
        {
            _dicionario.TryGetValue(idEmpresa, out ApiEcommerceServiceEmpresa servicoEmpresa);

            if(servicoEmpresa == null)
            {
                var configuracao = ObterConfiguracao(idEmpresa);

                // The proxy stays null when the company has no server settings or no general
                // section.
                var configuracoesServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);
                var geral = configuracoesServidor?.Geral;
                var proxy = geral?.ObterProxy();

                var apiEcommerce = new ApiEcommerce(configuracao.Ecommerce.Url.Valor, configuracao.Ecommerce.Token.Valor, proxy);
                servicoEmpresa = new ApiEcommerceServiceEmpresa(apiEcommerce);

                // The entry is only added if the key isn't already present.
                _dicionario.TryAdd(idEmpresa, servicoEmpresa);

                return apiEcommerce;
            }

            return servicoEmpresa.Api;
        }

        private Configuracao ObterConfiguracao(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            // Throws before anything is built, so an invalid configuration leaves the cache
            // unchanged.
            if(!configuracao.Ecommerce.Valido)
            {
                throw new Exception("Verifique as configurações do e-commerce!");
            }

            return configuracao;
        }

        public void Parar()
        {
            foreach (var item in _dicionario)
            {
                item.Value.Parar();
            }

            // Clearing after stopping means the next GetApi builds a fresh service, which needs
            // the repositories set again.
            _dicionario.Clear();

            _configuracaoServidorRepositoryRead = null;
            _configuracaoRepositoryRead = null;
        }
    }
}
