/*
 * Runs a background loop that pushes locally pending records to a remote API through a DigiWebApi
 * client, with a sixty-second pause after each pass. Each pass loads the active emitentes and the
 * valid sync users into static caches if they are empty. It then builds the client with the first
 * user's token and reads every ObjetoDigiWeb marker whose Sincronizado flag is false. Markers are
 * dispatched by subtype to per-kind Sincronizar methods in a fixed order. Those methods resolve
 * each marker's Referencia through a domain repository, map the entities with a Projection.Morfar
 * call, post only payloads whose empresa_id matches a loaded emitente's DigiWebExternalCode, and
 * then flag and save the markers. Start and Stop control the worker thread, and a token-update
 * event restarts it.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;

namespace Servidor.Infra.Services
{
    using MelriRa.Application.Core.Projections.DashboardProjection;
    using MelriRa.Application.Main.Events;
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Abastecimentos;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Movimentacoes;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
    using MelriRa.Domain.Main.Events.DashboardEv;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Extensions;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
    using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Data.Core.Specification;
    using Servidor.Infra.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Documentos;
    using MongoDB.Bson;
    using MovimentacaoDigiWeb = MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes.MovimentacaoDigiWeb;

    /// <summary>
    /// One instance owns one worker thread and one client, but _emitentes and _usuarios are static,
    /// so every instance reads and resets the same caches.
    /// </summary>
    public class DigiWebService : IDigiWebService
    {

        #region [ Constructors ]

        /// <summary>
        /// Resolves every repository and the event publisher from the instance service once, so
        /// later passes reuse the same instances.
        /// </summary>
        public DigiWebService(IInstanciaService instanciaService)
        {
            // The log is initialised before anything else so that failures in the resolutions
            // below can already be logged by later calls.
            DigiWebLog.Init();

            // If Carregar yields null, ThreadSincronizarAsync leaves its loop at the first check
            // and no sync ever runs for this instance.
            _dashboardEnderecoServidor = DashboardEnderecoServidor.Carregar();
            _tanqueRepositoryRead = instanciaService.RetornarInstancia<ITanqueRepositoryRead>();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _contaRepositoryRead = instanciaService.RetornarInstancia<IContaRepositoryRead>();
            _planoContaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryTreeRead<PlanoConta>>();
            _centroCustoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryTreeRead<CentroCusto>>();
            _recebimentoRepositoryRead = instanciaService.RetornarInstancia<IParcelaRepositoryRead<ParcelaRecebimento>>();
            _pagamentoRepositoryRead = instanciaService.RetornarInstancia<IParcelaRepositoryRead<ParcelaPagamento>>();
            _movimentoContaRepository = instanciaService.RetornarInstancia<IMovimentoContaRepositoryRead>();
            _formaPagamentoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<FormaPagamento>>();
            _tabelaPrecoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<TabelaPreco>>();
            _movimentacaoRepositoryRead = instanciaService.RetornarInstancia<IMovimentacaoRepositoryRead>();
            _abastecimentosrRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<RegistroAbastecimento>>();
            _repositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ObjetoDigiWeb>>();
            _repositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<ObjetoDigiWeb>>();
            _objetoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Objeto>>();

            _eventPublisher = instanciaService.RetornarInstancia<IEventPublisher>();
            // A new dashboard token restarts the worker. Stop empties the user cache, so the next
            // pass reloads users and CriarApi builds the client with the new token.
            _eventPublisher.GetEvent<AtualizouTokenDashboardEvent>().Subscribe(x => Reiniciar());
        }

        #endregion

        #region [ Methods ]

        /// <summary>
        /// _parado is cleared before the thread starts because the loop exits as soon as it sees
        /// the flag set. The worker runs at lowest priority, and any exception raised while
        /// creating or starting it is swallowed here.
        /// </summary>
        public void Start()
        {
            try
            {
                _parado = false;
                _thread = new Thread(ThreadSincronizarAsync) { Priority = ThreadPriority.Lowest };
                _thread.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Resets all run state so that a later Start behaves like a first start. Any exception
        /// raised during teardown is swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                _thread?.Abort();

                // The client is disposed and nulled. CriarApi builds a fresh one on the next pass
                // anyway.
                _api?.Dispose();
                _api = null;

                // _sincronizando is cleared so the restarted loop does not sit in its
                // pause-and-retry branch waiting for a pass that was cut off.
                _parado = true;
                _sincronizando = false;

                // Emptying the static caches forces CarregarEmpresas and CarregarUsuarios to query
                // again, because both return early while their cache holds anything.
                _emitentes = Enumerable.Empty<Emitente>();
                _usuarios = Enumerable.Empty<UsuarioSincronizacao>();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Posts the tanks of every loaded emitente first, then the fueling records in pages of 100
        /// markers. Each page's markers are flagged and saved right after that page's post.
        /// </summary>
        private async Task SincronizarAbastecimentosAsync(IEnumerable<AbastecimentoSincronizacao> abastecimentos)
        {
            try
            {
                if (!abastecimentos.Any()) return;
                // Tanks are posted on every call that has pending fuelings, even if the tanks were
                // sent before.
                await SincronizarTanquesAsync();

                // Paging example: 250 markers give page 0 with items 0–99, page 1 with 100–199 and
                // page 2 with 200–249. Page 3 is empty, so the loop breaks.
                const int length = 100;
                int pagina = 0;

                while (true)
                {
                    var abastecimentosSincronizar = abastecimentos.Skip(pagina * length).Take(length).Select(abastecimento => abastecimento);
                    if (!abastecimentosSincronizar.Any()) break;

                    var objetos = ObterAbastecimentos(abastecimentosSincronizar.Select(abastecimento => abastecimento.Referencia));
                    // Only payloads whose empresa_id is the DigiWebExternalCode of a loaded
                    // emitente are posted. Payloads for any other company are dropped silently.
                    await _api.PostAsync(objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");
                    // Markers are flagged after the post returns, whether or not their referenced
                    // record produced a payload that passed the filter.
                    foreach (var sincronizar in abastecimentosSincronizar) sincronizar.SetarSincronizado();

                    // Saving happens only after a successful post. If PostAsync throws, this page
                    // and all later pages stay pending, and the exception is logged and rethrown
                    // to the loop.
                    _repositoryWrite.Update(abastecimentosSincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarAbastecimentosAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// For each cached emitente, uses its Id as a string to query that company's tanks and
        /// posts them. Emitentes without tanks are skipped.
        /// </summary>
        private async Task SincronizarTanquesAsync()
        {
            try
            {
                foreach (var codigoUnidade in _emitentes.Select(emitente => emitente.Id.ToStringEmptyWhenDefault()))
                {
                    var tanques = await ObterTanquesAsync(codigoUnidade);
                    if (!tanques.Any()) continue;

                    await _api.PostAsync(tanques.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarEmpresasAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Pages movimentacao markers by 100. For each page it posts the mapped headers first, then
        /// the items, payments, receipts and objects nested in those same mapped objects, and then
        /// flags the page's markers.
        /// </summary>
        private async Task SincronizarMovimentacoesAsync(IEnumerable<MovimentacaoSincronizacao> movimentacoes)
        {
            try
            {
                if (!movimentacoes.Any()) return;

                const int length = 100;
                int pagina = 0;

                while (true)
                {
                    var sincronizar = movimentacoes.Skip(pagina * length).Take(length);
                    if (!sincronizar.Any()) break;

                    var objetos = ObterMovimentacoes(sincronizar.Select(movimentacao => movimentacao.Referencia));
                    await _api.PostAsync(objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");

                    // The children are taken from the already mapped objects, so no further
                    // repository reads happen here apart from the parcel lookups in the payment
                    // and receipt steps.
                    await SincronizarItensMovimentacaoAsync(objetos);
                    await SincronizarPagamentosMovimentacaoAsync(objetos);
                    await SincronizarRecebimentosMovimentacaoAsync(objetos);
                    await SincronizarObjetosMovimentacaoAsync(objetos);

                    // Flagging happens only after all five posts for the page have returned. A
                    // failure in any of them leaves the whole page pending.
                    foreach (var sincronizar2 in sincronizar)
                    {
                        sincronizar2.SetarSincronizado();
                    }

                    _repositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Collects the objects from every mapped movimentacao and posts them only when there is at
        /// least one, applying the same emitente filter as the other posts.
        /// </summary>
        private async Task SincronizarObjetosMovimentacaoAsync(IEnumerable<MovimentacaoDigiWeb> movimentacoes)
        {
            var objetosMovimentacoes = movimentacoes.SelectMany(movimentacao => movimentacao.GetObjetos());
            if (objetosMovimentacoes.Any()) await _api.PostAsync(objetosMovimentacoes.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");
        }

        /// <summary>
        /// Before posting, marks as "Aguardando" every payment whose external_code does not match
        /// the id of a stored ParcelaPagamento.
        /// </summary>
        private async Task SincronizarPagamentosMovimentacaoAsync(IEnumerable<MovimentacaoDigiWeb> movimentacoes)
        {
            var pagamentos = movimentacoes.SelectMany(movimentacao => movimentacao.GetPagamentos());
            if (pagamentos.Any())
            {
                // external_code is parsed back into an id for the lookup. The found ids are then
                // turned into strings so they can be compared with external_code as text.
                var parcelas = _pagamentoRepositoryRead.GetIn(x => x.Id, pagamentos.Select(pagamento => pagamento.external_code.TryParseReferencia())).Select(parcela => parcela.Id.ToStringEmptyWhenDefault()).ToArray();
                // Example: payments with codes A and B, where only A's parcel is stored, leave A
                // unchanged and set B's situation to "Aguardando".
                foreach (var pagamento in pagamentos.Where(x => !x.external_code.In(parcelas))) pagamento.SetarSituacao("Aguardando");

                await _api.PostAsync(pagamentos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");
            }
        }

        /// <summary>
        /// Same flow as the payment step, but checked against stored ParcelaRecebimento records:
        /// receipts with no matching parcel are set to "Aguardando" before the post.
        /// </summary>
        private async Task SincronizarRecebimentosMovimentacaoAsync(IEnumerable<MovimentacaoDigiWeb> movimentacoes)
        {
            var recebimentos = movimentacoes.SelectMany(movimentacao => movimentacao.GetRecebimentos());
            if (recebimentos.Any())
            {
                var parcelas = _recebimentoRepositoryRead.GetIn(x => x.Id, recebimentos.Select(recebimento => recebimento.external_code.TryParseReferencia())).Select(parcela => parcela.Id.ToStringEmptyWhenDefault()).ToArray();
                foreach (var recebimento in recebimentos.Where(x => !x.external_code.In(parcelas))) recebimento.SetarSituacao("Aguardando");

                await _api.PostAsync(recebimentos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");
            }
        }

        /// <summary>
        /// Posts every item of the mapped movimentacoes in one call, skipped when there are none.
        /// </summary>
        private async Task SincronizarItensMovimentacaoAsync(IEnumerable<MovimentacaoDigiWeb> movimentacoes)
        {
            var itensMovimentacao = movimentacoes.SelectMany(movimentacao => movimentacao.GetItens());
            if (itensMovimentacao.Any()) await _api.PostAsync(itensMovimentacao.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");
        }

        /// <summary>
        /// Pages account-movement markers by 100, posts the mapped movements for each page, then
        /// flags and saves that page's markers.
        /// </summary>
        private async Task SincronizarMovimentosContaAsync(IEnumerable<MovimentoContaSincronizacao> movimentosConta)
        {
            try
            {
                if (!movimentosConta.Any()) return;

                const int length = 100;
                int pagina = 0;

                while (true)
                {
                    var sincronizar = movimentosConta.Skip(pagina * length).Take(length);
                    if (!sincronizar.Any()) break;

                    var objetos = ObterMovimentosConta(sincronizar.Select(movimento => movimento.Referencia));
                    await _api.PostAsync(objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");

                    foreach (var sincronizar2 in sincronizar)
                    {
                        sincronizar2.SetarSincronizado();
                    }

                    _repositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Pages payment-parcel markers by 100. ObterPagamentos maps each page and the result is
        /// posted before the page is flagged.
        /// </summary>
        private async Task SincronizarPagamentosAsync(IEnumerable<PagamentoSincronizacao> parcelas)
        {
            try
            {
                if (!parcelas.Any()) return;

                const int length = 100;
                int pagina = 0;

                while (true)
                {
                    var sincronizar = parcelas.Skip(pagina * length).Take(length);
                    if (!sincronizar.Any()) break;

                    var objetos = ObterPagamentos(sincronizar.Select(parcela => parcela.Referencia));
                    await _api.PostAsync(objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");

                    foreach (var sincronizar2 in sincronizar)
                    {
                        sincronizar2.SetarSincronizado();
                    }

                    _repositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Same paging, post and flag cycle as the payment method, for receipt parcels mapped by
        /// ObterRecebimentos.
        /// </summary>
        private async Task SincronizarRecebimentosAsync(IEnumerable<RecebimentoSincronizacao> parcelas)
        {
            try
            {
                if (!parcelas.Any()) return;

                const int length = 100;
                int pagina = 0;

                while (true)
                {
                    var sincronizar = parcelas.Skip(pagina * length).Take(length);
                    if (!sincronizar.Any()) break;

                    var objetos = ObterRecebimentos(sincronizar.Select(parcela => parcela.Referencia));
                    await _api.PostAsync(objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");

                    foreach (var sincronizar2 in sincronizar)
                    {
                        sincronizar2.SetarSincronizado();
                    }

                    _repositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Pages person markers by 100, posting PessoaProjection output for each page before
        /// flagging it.
        /// </summary>
        private async Task SincronizarPessoasAsync(IEnumerable<PessoaSincronizacao> pessoas)
        {
            try
            {
                if (!pessoas.Any()) return;

                const int length = 100;
                int pagina = 0;

                while (true)
                {
                    var sincronizar = pessoas.Skip(pagina * length).Take(length);
                    if (!sincronizar.Any()) break;

                    var objetos = ObterPessoas(sincronizar.Select(pessoa => pessoa.Referencia));
                    await _api.PostAsync(objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");

                    foreach (var sincronizar2 in sincronizar)
                    {
                        sincronizar2.SetarSincronizado();
                    }

                    _repositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Pages payment-form markers by 100. ObterFormasPagamento returns an unmaterialised
        /// sequence, so mapping runs while the post enumerates it.
        /// </summary>
        private async Task SincronizarFormasPagamentoAsync(IEnumerable<FormaPagamentoSincronizacao> formasPagamento)
        {
            try
            {
                if (!formasPagamento.Any()) return;

                const int length = 100;
                int pagina = 0;
                while (true)
                {
                    var sincronizar = formasPagamento.Skip(pagina * length).Take(length);
                    if (!sincronizar.Any()) break;

                    var objetos = ObterFormasPagamento(sincronizar.Select(formaPagamento => formaPagamento.Referencia));
                    await _api.PostAsync(objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");

                    foreach (var sincronizar2 in sincronizar)
                    {
                        sincronizar2.SetarSincronizado();
                    }
                    _repositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Pages price-table markers by 100 and posts the mapped tables, then flags each page.
        /// </summary>
        private async Task SincronizarTabelasPrecoAsync(IEnumerable<TabelaPrecoSincronizacao> tabelasPreco)
        {
            try
            {
                if (!tabelasPreco.Any()) return;

                const int length = 100;
                int pagina = 0;

                while (true)
                {
                    var sincronizar = tabelasPreco.Skip(pagina * length).Take(length);
                    if (!sincronizar.Any()) break;

                    var objetos = ObterTabelasPreco(sincronizar.Select(tabelaPreco => tabelaPreco.Referencia));
                    await _api.PostAsync(objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");

                    foreach (var sincronizar2 in sincronizar)
                    {
                        sincronizar2.SetarSincronizado();
                    }
                    _repositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Not paged. All markers are resolved at once, and each resulting payload is posted on its
        /// own to the endpoint it carries.
        /// </summary>
        private async Task SincronizarCentrosCustoAsync(IEnumerable<CentroCustoSincronizacao> centrosCusto)
        {
            try
            {
                if (!centrosCusto.Any()) return;

                // ObterCentrosCusto flattens each loaded entity through Obter with SelectMany, so
                // one marker can yield several payloads.
                var objetos = ObterCentrosCusto(centrosCusto.Select(centroCusto => centroCusto.Referencia));
                foreach (var objeto in objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())))
                {
                    await _api.PostAsync(objeto.Endpoint, objeto, "application/json");
                }

                // Flags are set only after every per-object post has returned. A failure midway
                // leaves all these markers pending, including those whose objects were already
                // posted.
                foreach (var centroCusto in centrosCusto) centroCusto.SetarSincronizado();
                _repositoryWrite.Update(centrosCusto);
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Same one-by-one posting as the cost-centre method, for plan-of-accounts payloads
        /// flattened by ObterPlanosConta.
        /// </summary>
        private async Task SincronizarPlanosContaAsync(IEnumerable<PlanoContaSincronizacao> planosConta)
        {
            try
            {
                if (!planosConta.Any()) return;

                var objetos = ObterPlanosConta(planosConta.Select(planoConta => planoConta.Referencia));
                foreach (var objeto in objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())))
                {
                    await _api.PostAsync(objeto.Endpoint, objeto, "application/json");
                }

                foreach (var planoConta in planosConta) planoConta.SetarSincronizado();
                _repositoryWrite.Update(planosConta);
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Posts each mapped account to its own endpoint, then flags and saves every account marker
        /// together.
        /// </summary>
        private async Task SincronizarContasAsync(IEnumerable<ContaSincronizacao> contas)
        {
            try
            {
                if (!contas.Any()) return;

                var objetos = ObterContas(contas.Select(conta => conta.Referencia));
                foreach (var objeto in objetos.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())))
                {
                    await _api.PostAsync(objeto.Endpoint, objeto, "application/json");
                }

                foreach (var conta in contas) conta.SetarSincronizado();
                _repositoryWrite.Update(contas);
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarMovimentacoesAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Posts all pending companies in one call and then reverts the flag of any company named
        /// in the returned error texts. This call alone has no emitente filter on its payloads.
        /// </summary>
        private async Task SincronizarEmpresasAsync(IEnumerable<EmpresaSincronizacao> empresas)
        {
            try
            {
                if (!empresas.Any()) return;

                var objetos = ObterEmpresas(empresas.Select(empresa => empresa.Referencia));
                // The result is iterated as a sequence of error texts. An empty result means every
                // company was accepted.
                var retorno = await _api.PostAsync(objetos, "application/json");

                // Every marker is flagged first, and the loop below reverts only those that match
                // an error.
                foreach (var empresa in empresas) empresa.SetarSincronizado();

                foreach (var erro in retorno)
                {
                    // The segment CopiarTexto(0, 18, true) takes from the start of the error, with
                    // diacritics removed, is compared exactly with each cached emitente's CpfCnpj.
                    var cpfCnpj = erro.CopiarTexto(0, 18, true).RemoveDiacritics();
                    var empresa = _emitentes.FirstOrDefault(emitente => emitente.CpfCnpj.Equals(cpfCnpj));
                    // The marker whose Referencia equals the matched emitente's Id goes back to
                    // not synchronized, so it is retried on the next pass.
                    if (!empresa.IsNull()) empresas.FirstOrDefault(x => x.Referencia.Equals(empresa.Id)).SetarNaoSincronizado();
                }

                // The save happens before the throw below, so both the accepted flags and the
                // reverted flags are persisted.
                _repositoryWrite.Update(empresas);
                // Any error aborts the whole pass. Because SincronizarAsync calls this method
                // first, no other kind syncs, and the loop ends after publishing the error.
                if (retorno.Any()) throw new Exception(string.Concat(retorno));
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarEmpresasAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Pages object markers by 100. ObterObjetos stamps every payload with the Matriz's
        /// external code before the emitente filter is applied.
        /// </summary>
        private async Task SincronizarObjetosAsync(IEnumerable<ObjetoSincronizacao> objetos)
        {
            try
            {
                if (!objetos.Any()) return;

                const int length = 100;
                int pagina = 0;

                while (true)
                {
                    var sincronizar = objetos.Skip(pagina * length).Take(length);
                    if (!sincronizar.Any()) break;

                    var objetos2 = ObterObjetos(sincronizar.Select(objeto => objeto.Referencia));
                    await _api.PostAsync(objetos2.Where(o => o.empresa_id.In(_emitentes.Select(emitente => emitente.DigiWebExternalCode).ToArray())), "application/json");

                    foreach (var sincronizar2 in sincronizar)
                    {
                        sincronizar2.SetarSincronizado();
                    }

                    _repositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"SincronizarEmpresasAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Loads the movements, then fetches the plan-of-accounts and cost-centre nodes by the
        /// unique codes the movements reference. It flattens those nodes and hands them with the
        /// emitentes to the projection.
        /// </summary>
        private IEnumerable<MovimentoContaDigiWeb> ObterMovimentosConta(IEnumerable<ObjectId> ids)
        {
            try
            {
                var movimentosConta = _movimentoContaRepository.GetIn(x => x.Id, ids);

                var lista = movimentosConta.Select(movimento => movimento.PlanoContaCodigo);
                var planosConta = _planoContaRepositoryRead.GetByListCodigoUnico(lista);

                var lista1 = movimentosConta.Select(movimento => movimento.CentroCustoCodigo);
                var centrosCusto = _centroCustoRepositoryRead.GetByListCodigoUnico(lista1);

                var listaPlanosConta = planosConta.SelectMany(planoConta => planoConta.Obter());
                var listaCentrosCusto = centrosCusto.SelectMany(centroCusto => centroCusto.Obter());

                // The list is materialised here, so the later Any and Where calls do not query the
                // repositories again.
                return movimentosConta.Select(movimento => MovimentoContaProjection.Morfar(movimento, listaCentrosCusto, listaPlanosConta, _emitentes)).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                // On any failure this logs and returns an empty set. The caller then posts nothing
                // but still flags the page.
                DigiWebLog.CriarLog($"ObterMovimentosConta: {e.Message}", true);
                return Enumerable.Empty<MovimentoContaDigiWeb>();
            }
        }

        /// <summary>
        /// Maps stored payment parcels one to one. The emitentes are not passed to this projection.
        /// </summary>
        private IEnumerable<PagamentoDigiWeb> ObterPagamentos(IEnumerable<ObjectId> ids)
        {
            try
            {
                var pagamentos = _pagamentoRepositoryRead.GetIn(x => x.Id, ids);
                return pagamentos.Select(pagamento => PagamentoProjection.Morfar(pagamento)).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterPagamentos: {e.Message}", true);
                return Enumerable.Empty<PagamentoDigiWeb>();
            }
        }

        /// <summary>
        /// Maps stored receipt parcels one to one, and returns an empty set after logging on
        /// failure.
        /// </summary>
        private IEnumerable<RecebimentoDigiWeb> ObterRecebimentos(IEnumerable<ObjectId> ids)
        {
            try
            {
                var recebimentos = _recebimentoRepositoryRead.GetIn(x => x.Id, ids);
                return recebimentos.Select(recebimento => RecebimentoProjection.Morfar(recebimento)).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterRecebimentos: {e.Message}", true);
                return Enumerable.Empty<RecebimentoDigiWeb>();
            }
        }

        /// <summary>
        /// Each flattened node is passed to Morfar together with the full flattened list and the
        /// emitentes.
        /// </summary>
        private IEnumerable<CentroCustoDigiWeb> ObterCentrosCusto(IEnumerable<ObjectId> ids)
        {
            try
            {
                // The query result is materialised before flattening, so the list used for each
                // Morfar call comes from a single repository read.
                var centros = _centroCustoRepositoryRead.GetIn(x => x.Id, ids).ToListEmptyWhenNull();
                var centrosCusto = centros.SelectMany(centroCusto => centroCusto.Obter());
                return centrosCusto.Select(centroCusto => CentroCustoProjection.Morfar(centroCusto, centrosCusto, _emitentes)).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterCentrosCusto: {e.Message}", true);
                return Enumerable.Empty<CentroCustoDigiWeb>();
            }
        }

        /// <summary>
        /// Mirrors ObterCentrosCusto for plan-of-accounts trees: loads by id, flattens with Obter,
        /// and maps each node against the whole flattened list.
        /// </summary>
        private IEnumerable<PlanoContaDigiWeb> ObterPlanosConta(IEnumerable<ObjectId> ids)
        {
            try
            {
                var planos = _planoContaRepositoryRead.GetIn(x => x.Id, ids).ToListEmptyWhenNull();
                var planosConta = planos.SelectMany(x => x.Obter());
                return planosConta.Select(planoConta => PlanoContaProjection.Morfar(planoConta, planosConta, _emitentes)).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterPlanosConta: {e.Message}", true);
                return Enumerable.Empty<PlanoContaDigiWeb>();
            }
        }

        /// <summary>
        /// Maps each stored account with the emitentes. A failed read yields an empty set.
        /// </summary>
        private IEnumerable<ContaDigiWeb> ObterContas(IEnumerable<ObjectId> ids)
        {
            try
            {
                var contas = _contaRepositoryRead.GetIn(x => x.Id, ids);
                return contas.Select(conta => ContaProjection.Morfar(conta, _emitentes)).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterContas: {e.Message}", true);
                return Enumerable.Empty<ContaDigiWeb>();
            }
        }

        /// <summary>
        /// Maps each stored person with the emitentes, materialised into a list.
        /// </summary>
        private IEnumerable<PessoaDigiWeb> ObterPessoas(IEnumerable<ObjectId> ids)
        {
            try
            {
                var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, ids);
                return pessoas.Select(pessoa => PessoaProjection.Morfar(pessoa, _emitentes)).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterPessoas: {e.Message}", true);
                return Enumerable.Empty<PessoaDigiWeb>();
            }
        }

        /// <summary>
        /// Reads no repository. It picks companies from the cached emitentes whose Id is among the
        /// given ids, so ids of uncached emitentes yield nothing.
        /// </summary>
        private IEnumerable<EmpresaDigiWeb> ObterEmpresas(IEnumerable<ObjectId> ids)
        {
            try
            {
                var emitentes = _emitentes.Where(emitente => emitente.Id.In(ids.ToArray()));
                // The first cached Matriz is passed to every company projection. If none is
                // cached, null is passed.
                var matriz = _emitentes.FirstOrDefault(empresa => empresa is Matriz);
                return emitentes.Select(empresa => EmpresaProjection.MorfarEmpresa(empresa, matriz)).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"v: {e.Message}", true);
                return Enumerable.Empty<EmpresaDigiWeb>();
            }
        }

        /// <summary>
        /// The projection is returned unmaterialised, so Morfar runs only when the caller
        /// enumerates the sequence.
        /// </summary>
        private IEnumerable<FormaPagamentoDigiWeb> ObterFormasPagamento(IEnumerable<ObjectId> ids)
        {
            try
            {
                var formasPagamento = _formaPagamentoRepositoryRead.GetIn(x => x.Id, ids);
                return formasPagamento.Select(formaPagamento => FormaPagamentoProjection.Morfar(formaPagamento, _emitentes));
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterFormasPagamento: {e.Message}", true);
                return Enumerable.Empty<FormaPagamentoDigiWeb>();
            }
        }

        private IEnumerable<TabelaPrecoDigiWeb> ObterTabelasPreco(IEnumerable<ObjectId> ids)
        {
            try
            {
                var tabelasPreco = _tabelaPrecoRepositoryRead.GetIn(x => x.Id, ids);

                // An empty store result is swapped for an empty sequence. Otherwise the projection
                // stays deferred until the caller enumerates it.
                return tabelasPreco.Any()
                    ? tabelasPreco.Select(tabelaPreco => TabelaPrecoProjection.Morfar(tabelaPreco, _emitentes))
                    : Enumerable.Empty<TabelaPrecoDigiWeb>();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterTabelasPreco: {e.Message}", true);
                return Enumerable.Empty<TabelaPrecoDigiWeb>();
            }
        }

        /// <summary>
        /// Loads the movimentacoes and fills their payments and receipts through the repository
        /// before mapping them with the emitentes.
        /// </summary>
        private IEnumerable<MovimentacaoDigiWeb> ObterMovimentacoes(IEnumerable<ObjectId> ids)
        {
            try
            {
                var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, ids);

                // PreencherPagamentosRecebimentos runs on every loaded movimentacao before any
                // projection is built.
                foreach (var movimentacao in movimentacoes)
                {
                    _movimentacaoRepositoryRead.PreencherPagamentosRecebimentos(movimentacao);
                }

                return movimentacoes.Any()
                    ? movimentacoes.Select(movimentacao => MovimentacaoProjection.Morfar(movimentacao, _emitentes))
                    : Enumerable.Empty<MovimentacaoDigiWeb>();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterMovimentacoes: {e.Message}", true);
                return Enumerable.Empty<MovimentacaoDigiWeb>();
            }
        }

        /// <summary>
        /// Maps fueling records with the emitentes. An empty store result gives an empty sequence.
        /// </summary>
        private IEnumerable<AbastecimentoDigiWeb> ObterAbastecimentos(IEnumerable<ObjectId> ids)
        {
            try
            {
                var abastecimentos = _abastecimentosrRepositoryRead.GetIn(x => x.Id, ids);
                return abastecimentos.Any()
                    ? abastecimentos.Select(abastecimento => AbastecimentoProjection.Morfar(abastecimento, _emitentes))
                    : Enumerable.Empty<AbastecimentoDigiWeb>();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterAbastecimentos: {e.Message}", true);
                return Enumerable.Empty<AbastecimentoDigiWeb>();
            }
        }

        private IEnumerable<ObjetoApiDigiWeb> ObterObjetos(IEnumerable<ObjectId> ids)
        {
            try
            {
                // Every object payload uses the Matriz's DigiWebExternalCode, whichever company
                // the object belongs to.
                var matriz = _emitentes.FirstOrDefault(emitente => emitente is Matriz);
                var objetos = _objetoRepositoryRead.GetIn(x => x.Id, ids);
                return objetos.Any() ? objetos.Select(objeto => ObjetoProjection.Morfar(objeto, matriz.DigiWebExternalCode)) : Enumerable.Empty<ObjetoApiDigiWeb>();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterObjetos: {e.Message}", true);
                return Enumerable.Empty<ObjetoApiDigiWeb>();
            }
        }

        /// <summary>
        /// Queries the tanks of one company through the company specification, passing the same id
        /// as the last argument. It reads the Lista of the returned page and maps each tank with
        /// the emitentes.
        /// </summary>
        private async Task<IEnumerable<TanqueDigiWeb>> ObterTanquesAsync(string empresaId)
        {
            try
            {
                var tanquesPage = await _tanqueRepositoryRead.Find(EntityBaseEmpresaSpecification<Tanque>.PorEmpresa(empresaId), string.Empty, empresaId);
                var tanques = tanquesPage.Lista.ToListEmptyWhenNull();
                return (tanques.Any() ? tanques.Select(tanque => TanqueProjection.Morfar(tanque, _emitentes)) : Enumerable.Empty<TanqueDigiWeb>()).ToListEmptyWhenNull();
            }
            catch (Exception e)
            {
                DigiWebLog.CriarLog($"ObterTanquesAsync: {e.Message}", true);
                return Enumerable.Empty<TanqueDigiWeb>();
            }
        }

        /// <summary>
        /// Stop followed by Start: the old thread is ended and its state reset before a new thread
        /// starts with empty caches.
        /// </summary>
        private void Reiniciar()
        {
            Stop();
            Start();
        }

        /// <summary>
        /// Blocks the worker thread itself for sixty seconds. This is the only wait between passes.
        /// </summary>
        private static void Pausa()
        {
            Thread.Sleep(TimeSpan.FromSeconds(60));
        }

        /// <summary>
        /// Runs one pass at a time until stopped, until no server address is loaded, or until the
        /// first failing pass.
        /// </summary>
        private async void ThreadSincronizarAsync()
        {
            while (true)
            {
                // Both conditions are checked at the top of each iteration, so Stop takes effect
                // at the next iteration at the latest.
                if (_dashboardEnderecoServidor.IsNull() || _parado) break;

                try
                {
                    // If a previous pass is still marked as running, this waits sixty seconds and
                    // checks again instead of starting a second pass.
                    if (_sincronizando)
                    {
                        Pausa();
                        continue;
                    }

                    // The flag is set before the pass and cleared in finally, so it is reset
                    // whether the pass succeeds or throws.
                    _sincronizando = true;
                    await SincronizarAsync();
                }
                catch (Exception e)
                {
                    // The error is shown through MostrarErroServerEvent and logged, then the loop
                    // ends. Only a new Start, directly or through Reiniciar, resumes syncing.
                    _eventPublisher.Publish(new MostrarErroServerEvent($"Dashboard: {e.Message}"));
                    DigiWebLog.CriarLog(e.Message, true);
                    break;
                }
                finally
                {
                    _sincronizando = false;
                }

                // Runs after a successful pass, so consecutive passes are separated by at least
                // sixty seconds.
                Pausa();
            }
        }

        /// <summary>
        /// Loads the caches, creates the client and reads the pending markers. It then syncs
        /// companies and, when a valid user exists, every other kind in a fixed order.
        /// </summary>
        private async Task SincronizarAsync()
        {
            CarregarEmpresas();
            CarregarUsuarios();
            CriarApi();

            // All pending markers are read once into a list, so every OfType filter below works on
            // the same snapshot.
            var sincronizar = _repositoryRead.Find(new DirectSpecification<ObjetoDigiWeb>(objeto => objeto.Sincronizado == false)).ToListEmptyWhenNull();

            // Companies are synced before the user check, so they are posted even when CriarApi
            // received no token.
            await SincronizarEmpresasAsync(sincronizar.OfType<EmpresaSincronizacao>());

            // _usuarios was already filtered by IsValid when loaded, so this passes whenever any
            // user is cached.
            if (_usuarios.Any(usuario => usuario.IsValid()))
            {
                // The remaining kinds run only if at least one pending marker is something other
                // than a UsuarioSincronizacao.
                if (sincronizar.Any(x => !(x is UsuarioSincronizacao)))
                {
                    // Order: people, objects, accounts, plans of accounts, cost centres, price
                    // tables, payment forms, account movements, movimentacoes, receipts, payments,
                    // fuelings. A throw at any step skips every later step for this pass.
                    await SincronizarPessoasAsync(sincronizar.OfType<PessoaSincronizacao>());
                    await SincronizarObjetosAsync(sincronizar.OfType<ObjetoSincronizacao>());
                    await SincronizarContasAsync(sincronizar.OfType<ContaSincronizacao>());
                    await SincronizarPlanosContaAsync(sincronizar.OfType<PlanoContaSincronizacao>());
                    await SincronizarCentrosCustoAsync(sincronizar.OfType<CentroCustoSincronizacao>());
                    await SincronizarTabelasPrecoAsync(sincronizar.OfType<TabelaPrecoSincronizacao>());
                    await SincronizarFormasPagamentoAsync(sincronizar.OfType<FormaPagamentoSincronizacao>());
                    await SincronizarMovimentosContaAsync(sincronizar.OfType<MovimentoContaSincronizacao>());
                    await SincronizarMovimentacoesAsync(sincronizar.OfType<MovimentacaoSincronizacao>());
                    await SincronizarRecebimentosAsync(sincronizar.OfType<RecebimentoSincronizacao>());
                    await SincronizarPagamentosAsync(sincronizar.OfType<PagamentoSincronizacao>());
                    await SincronizarAbastecimentosAsync(sincronizar.OfType<AbastecimentoSincronizacao>());

                    DigiWebLog.CriarLog("--- Sincronização finalizada ---", false);
                }
            }
        }

        /// <summary>
        /// Queries only while the cache is empty. It keeps active people that are emitentes, typed
        /// as Emitente, and they stay cached until Stop clears them.
        /// </summary>
        private void CarregarEmpresas()
        {
            if (_emitentes.Any()) return;
            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo())).OfType<Emitente>().ToListEmptyWhenNull();
        }

        /// <summary>
        /// Reads user markers sorted by Versao in descending order, on page 1 with int.MaxValue as
        /// the page size, blocking on Result. It keeps only valid users, so the first entry is the
        /// valid user with the highest Versao.
        /// </summary>
        private void CarregarUsuarios()
        {
            if (_usuarios.Any()) return;
            _usuarios = _repositoryRead.Find(ObjetoDigiWebSpecifications.Usuarios(EntityBaseSpecification<ObjetoDigiWeb>.All()), string.Empty, 1, int.MaxValue, SortType.Descending, x => x.Versao).Result.Lista.OfType<UsuarioSincronizacao>().Where(usuario => usuario.IsValid()).ToListEmptyWhenNull();
        }

        /// <summary>
        /// A new client is built on every pass, using the first cached user's token. The token is
        /// null when no user is cached.
        /// </summary>
        private void CriarApi()
        {
            _api = new DigiWebApi(_dashboardEnderecoServidor.Endereco, _usuarios.FirstOrDefault()?.Token);
        }

        #endregion

        #region [ Fields ]

        /// <summary>
        /// Static caches shared by all instances. They are filled lazily by the Carregar methods
        /// and emptied by Stop.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();
        private static IEnumerable<UsuarioSincronizacao> _usuarios = new List<UsuarioSincronizacao>();

        /// <summary>
        /// Loaded once in the constructor. A null value stops the sync loop at its first check.
        /// </summary>
        private readonly DashboardEnderecoServidor _dashboardEnderecoServidor;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IContaRepositoryRead _contaRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _recebimentoRepositoryRead;
        private readonly IParcelaRepositoryRead<ParcelaPagamento> _pagamentoRepositoryRead;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepository;
        private readonly IRepositoryRead<FormaPagamento> _formaPagamentoRepositoryRead;
        private readonly IRepositoryRead<TabelaPreco> _tabelaPrecoRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IRepositoryRead<ObjetoDigiWeb> _repositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _repositoryWrite;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentosrRepositoryRead;
        private readonly IRepositoryRead<Objeto> _objetoRepositoryRead;
        private readonly IEventPublisher _eventPublisher;

        /// <summary>
        /// Replaced by CriarApi on each pass, and disposed and nulled by Stop.
        /// </summary>
        private DigiWebApi _api;

        private Thread _thread;
        /// <summary>
        /// Set for the duration of a pass. ThreadSincronizarAsync waits while it is true, and Stop
        /// clears it.
        /// </summary>
        private bool _sincronizando;
        /// <summary>
        /// Set by Stop and cleared by Start. The worker loop exits when it reads true.
        /// </summary>
        private bool _parado;

        #endregion

    }
}
