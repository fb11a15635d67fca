/*
 * Runs a self-hosted Nancy web server on port 12229 at an IP taken from the client configuration.
 * The mobile printing entry is preferred, and the restaurant printing entry is the fallback. The
 * constructor resolves the needed services from Unity and starts one host from the current
 * configuration. It also rebuilds the host whenever a ConfiguracaoClient event is published. Each
 * rebuild runs on its own thread and replaces the single _host field.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Microsoft.Practices.Unity;
using Nancy.Hosting.Self;
using Otus.Infraestrutura.Interfaces;
using System;
using System.Net.Sockets;
using System.Threading;


namespace Otus.Infraestrutura.Services
{
    public class NancyHostService
    {
        /// <summary>
        /// Written by every thread CriarWebHost starts; it can still point at a stopped host after
        /// a configuration with no IP.
        /// </summary>
        private NancyHost _host;

        public NancyHostService(IUnityContainer container)
        {
            var eventPublisher = container.Resolve<IEventPublisher>();
            var pessoaRepositoryRead = container.Resolve<IPessoaRepositoryRead>();
            var cardapioRepositoryRead = container.Resolve<ICardapioRepositoryRead>();
            var repositoryReadImpressora = container.Resolve<IRepositoryRead<Impressora>>();
            var configuracaoClientService = container.Resolve<IConfiguracaoClientService>();
            var impressoraNaoFiscalService = container.Resolve<IImpressoraNaoFiscalService>();

            // The instances resolved above are captured and reused for every rebuild triggered by
            // a later configuration event.
            eventPublisher.GetEvent<ConfiguracaoClient>().Subscribe(@event => CriarWebHost(ObterEnderecoIpImpressaoMobile(@event), pessoaRepositoryRead, cardapioRepositoryRead, impressoraNaoFiscalService, configuracaoClientService, repositoryReadImpressora));
            CriarWebHost(ObterEnderecoIpImpressaoMobile(configuracaoClientService.ObterConfiguracao()), pessoaRepositoryRead, cardapioRepositoryRead, impressoraNaoFiscalService, configuracaoClientService, repositoryReadImpressora);
        }

        private void CriarWebHost(string enderecoIpImpressaoMobile, IPessoaRepositoryRead pessoaRepositoryRead, ICardapioRepositoryRead cardapioRepositoryRead, IImpressoraNaoFiscalService impressoraNaoFiscalService, IConfiguracaoClientService configuracaoClientService, IRepositoryRead<Impressora> repositoryReadImpressora)
        {
            new Thread(() =>
            {
                // The old host is shut down before the address check, so a configuration without
                // an IP leaves no web server running.
                _host?.Stop();
                _host?.Dispose();                

                if (enderecoIpImpressaoMobile == null)
                    return;

                try
                {
                    string hostAddress = $"http://{enderecoIpImpressaoMobile}:12229/";

                    HostConfiguration hostConfig = new HostConfiguration()
                    {
                        UrlReservations = new UrlReservations() { CreateAutomatically = true }
                    };

                    _host = new NancyHost(new Uri(hostAddress), new CustomNancyBootstrapper(pessoaRepositoryRead, cardapioRepositoryRead, impressoraNaoFiscalService, repositoryReadImpressora, configuracaoClientService), hostConfig);
                    _host.Start();
                }
                catch (Exception)
                {
                    
                }
            }).Start();
        }

        private string ObterEnderecoIpImpressaoMobile(ConfiguracaoClient configuracao)
        {
            // With ImpressaoMobile set, its Ip wins even if ImpressaoRestaurante exists; with
            // neither set, null is returned and CriarWebHost only stops the old host.
            return HelperObject.IsNotNull(configuracao.ImpressaoMobile) ? configuracao.ImpressaoMobile.Ip : configuracao.ImpressaoRestaurante?.Ip;
        }
    }
}
