/*
 * Periodically pushes stock quantities and prices for each active issuing company to an e-commerce
 * API from a background thread. Start loads the company list into a static field, then launches a
 * lowest-priority thread that loops over the companies. For each company it reads the
 * configuration, builds an API client if sync is enabled, and posts payloads for every active sync
 * record. Between rounds it waits on a shared ManualResetEvent for the configured number of
 * minutes, and Stop signals that event to end the wait early. Errors inside one company are logged
 * and the loop moves on, while an error that escapes the loop ends it.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Servidor.Infra.Services
{
    public class ConectaService : IConectaService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Static, so it is shared by every instance. CarregarEmpresas skips the query while the
        /// list is non-empty, and Stop resets it so the next Start queries again.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();
        private Thread _thread;
        private bool _sincronizando;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IRepositoryRead<SincronizacaoEcommerce> _sincronizacaoEcommerceRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// Minutes between rounds, overwritten by each company that passes the checks in
        /// CriarEcommerceService. With several companies, the later one's value is the one used.
        /// </summary>
        public static int Intervalo;

        /// <summary>
        /// Serves as an interruptible timer. It starts unsignaled, so WaitOne sleeps for the full
        /// interval, and Stop's Set wakes it at once.
        /// </summary>
        static ManualResetEvent _mre;
        private bool _parar;

        public ConectaService(IInstanciaService instanciaService)
        {
            SincronizacaoConectaLog.Init();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _sincronizacaoEcommerceRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<SincronizacaoEcommerce>>();
            _produtoServicoEmpresaRepositoryRead = instanciaService.RetornarInstancia<IProdutoServicoEmpresaRepositoryRead>();
        }

        public void Start()
        {
            try
            {
                CarregarEmpresas();
                _thread = new Thread(ThreadSincronizarAsync)
                {
                    Priority = ThreadPriority.Lowest,
                };
                // The flag and the event are reset before the thread starts, so a previous Stop
                // does not make the new loop exit or skip its wait immediately.
                _parar = false;
                _mre = new ManualResetEvent(false);
                _thread.Start();
            }
            catch (Exception)
            {
            }
        }

        private void CarregarEmpresas()
        {
            if (_emitentes.Any()) return;
            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo())).OfType<Emitente>().ToListEmptyWhenNull();
        }

        private async void ThreadSincronizarAsync()
        {
            while (true)
            {
                try
                {
                    if (_parar) break;
                    if (_sincronizando)
                    {
                        Pausa();
                        continue;
                    }
                    // Marks a round as running. The finally block clears it even when the round
                    // throws or the loop continues.
                    _sincronizando = true;
                    foreach (var empresa in _emitentes)
                    {
                        await SincronizarAsync(empresa.Id.ToString());
                    }
                }
                catch (Exception e)
                {
                    // An exception reaching this point ends the thread loop after logging, and no
                    // further rounds run until the next Start.
                    SincronizacaoConectaLog.CriarLog(e.Message, true);
                    break;
                }
                finally
                {
                    _sincronizando = false;
                }
                Pausa();
            }
        }

        private static void Pausa()
        {
            // The test environment forces a 1-minute wait. Otherwise an unset value of 0, for
            // example before any company configuration has been read, becomes 5 minutes.
            if (AmbienteTeste.IsValid) Intervalo = 1;
            if (Intervalo == 0) Intervalo = 5;
            _mre.WaitOne(TimeSpan.FromMinutes(Intervalo));
        }

        private async Task SincronizarAsync(string idEmpresa)
        {
            try
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);
                var api = CriarEcommerceService(configuracao, idEmpresa);
                // Null when the e-commerce configuration is invalid or both auto-sync switches are
                // off. The company is then skipped without the completion log.
                if (api.IsNull()) return;
                var lista = _sincronizacaoEcommerceRepositoryRead.Find(EntityEmpresaSpecification<SincronizacaoEcommerce>.AtivoPorEmpresa(idEmpresa));
                foreach (var sincronizacaoEcommerce in lista)
                {
                    // Loads the company's product records referenced by this sync entry and
                    // attaches them before the quantity and price payloads are built from it.
                    var produtos = _produtoServicoEmpresaRepositoryRead.ObterProdutosEmpresaEcommerce(sincronizacaoEcommerce.Produtos.Select(x => x.ProdutoEmpresaReferencia));
                    sincronizacaoEcommerce.PreencherProdutosEmpresaEcommerce(produtos);

                    // The two switches are checked independently, so a company sends only
                    // quantities, only prices, or both, with one Post per kind per sync entry.
                    if (configuracao.Ecommerce.SincronizarQuantidadesAutomaticamente.Valor)
                    {
                        var quantidades = sincronizacaoEcommerce.ObterObjectJsonsQuantidades().ToListEmptyWhenNull();
                        await api.Post(quantidades);
                    }
                    if (configuracao.Ecommerce.SincronizarPrecosAutomaticamente.Valor)
                    {
                        var preco = sincronizacaoEcommerce.ObterObjectJsonsPrecos().ToListEmptyWhenNull();
                        await api.Post(preco);
                    }
                }
                SincronizacaoConectaLog.CriarLog("--- Sincronização finalizada ---", false);
            }
            catch (Exception e)
            {
                // A failure for one company is logged and swallowed, so the caller's loop carries
                // on with the next company.
                SincronizacaoConectaLog.CriarLog($"SincronizarAsync: {e.Message}", true);
            }
        }

        private IApiEcommerce CriarEcommerceService(global::MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Configuracao configuracao, string idEmpresa)
        {
            if (!configuracao.Ecommerce.Valido)
                return null;
            if (!configuracao.Ecommerce.SincronizarQuantidadesAutomaticamente.Valor && !configuracao.Ecommerce.SincronizarPrecosAutomaticamente.Valor)
                return null;
            // The quantities interval setting drives the wait for the whole loop, even when only
            // prices are synced.
            Intervalo = configuracao.Ecommerce.IntervaloSincronizarQuantidadesAutomaticamente.Valor;
            // The null-conditional operators yield a null proxy when the server configuration or
            // its general section is missing.
            IWebProxy proxy = _configuracaoServidorRepositoryRead.Get(idEmpresa)?.Geral?.ObterProxy();
            return new ApiEcommerce(
                configuracao.Ecommerce.Url.Valor,
                configuracao.Ecommerce.Token.Valor,
                proxy);
        }

        public void Stop()
        {
            try
            {
                _sincronizando = false;
                _parar = true;
                // Set ends a pending Pausa so the loop can see _parar. Join then waits up to 3000
                // ms for the thread before Abort is called.
                _mre.Set();
                _thread?.Join(3000);
                _thread?.Abort();
                // Clearing the static list makes the next Start reload companies from the
                // repository.
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch (Exception)
            {
            }
        }
    }
}
