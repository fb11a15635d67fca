/*
 * Runs a background loop that sends each issuer's pending fiscal documents (movements, CT-e and
 * MDF-e) to the Zenrizo Contabil API in pages of 100, then asks the API for their delivery status
 * and records the answers on the stored tracking objects. Start loads the issuer list into a
 * static field and starts a low-priority thread that syncs every issuer in turn and then waits on
 * a ManualResetEvent for a number of minutes. Stop raises the stop flag, signals the event so the
 * wait ends at once, and clears the issuer list. For each issuer, the company configuration
 * decides whether an API client is built at all. The tracking objects' status and synchronized
 * marks record what was sent, whose XML was missing and what the API reported. The class also
 * registers accountant and company users with generated passwords and fetches the list of valid
 * CNAE codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.ZenrizoContabilProjection;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.ZenrizoContabil;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Classes;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    public class ZenrizoContabilService : IZenrizoContabilService
    {
        #region Campos

        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        /// <summary>
        /// Tracking objects are read through this repository and, after their status is changed in
        /// memory, written back through the write repository below.
        /// </summary>
        private readonly IRepositoryRead<ObjetoZenrizoContabil> _objetoZenrizoContabilRepositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoZenrizoContabil> _objetoZenrizoContabilRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IConhecimentoTransporteEletronicoRepositoryRead _conhecimentoTransporteEletronicoRepositoryRead;
        private readonly IRepositoryRead<ManifestoEletronicoDocumentoFiscal> _manifestoEletronicoDocumentoFiscalRepositoryRead;
        /// <summary>
        /// Created by Start. Stop waits up to three seconds for it to finish and then aborts it.
        /// </summary>
        private Thread _thread;

        /// <summary>
        /// Static, so every instance shares it. CarregarEmpresas loads it only while it is empty,
        /// and Stop replaces it with an empty sequence so the next Start reloads it.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();
        /// <summary>
        /// Minutes between sync rounds. Pausa forces it to 1 in the test environment and to 30 when
        /// it is still 0, and CriarApi sets it to 30 whenever an issuer is enabled.
        /// </summary>
        public static int Intervalo;
        /// <summary>
        /// Pausa waits on this event with a timeout, and Stop sets it so a pending wait returns
        /// immediately instead of running out the full interval.
        /// </summary>
        private static ManualResetEvent _mre;
        private bool _parar;
        /// <summary>
        /// True while a round over all issuers is running. The finally block in the loop resets it.
        /// </summary>
        private bool _sincronizando;

        #endregion

        #region Construtores

        /// <summary>
        /// Starts the log first and then resolves each repository from the instance service, one
        /// per field, so every sync method has its data source ready before Start runs.
        /// </summary>
        public ZenrizoContabilService(IInstanciaService instanciaService)
        {
            ZenrizoContabilLog.Init();

            // Repositories
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _objetoZenrizoContabilRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ObjetoZenrizoContabil>>();
            _objetoZenrizoContabilRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ObjetoZenrizoContabil>>();
            _movimentacaoRepositoryRead = instanciaService.RetornarInstancia<IMovimentacaoRepositoryRead>();
            _conhecimentoTransporteEletronicoRepositoryRead = instanciaService.RetornarInstancia<IConhecimentoTransporteEletronicoRepositoryRead>();
            _manifestoEletronicoDocumentoFiscalRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ManifestoEletronicoDocumentoFiscal>>();
        }

        #endregion

        #region Metodos Publicos

        public void Start()
        {
            // Any exception while loading issuers or starting the thread is swallowed without a
            // log entry, which leaves the service with no running loop.
            try
            {
                CarregarEmpresas();
                _thread = new Thread(ThreadSincronizarAsync) { Priority = ThreadPriority.Lowest };
                _parar = false;
                // The event is created before the thread starts because Pausa, running on that
                // thread, waits on it.
                _mre = new ManualResetEvent(false);
                _thread.Start();
            }
            catch (Exception) { }
        }

        private void CarregarEmpresas()
        {
            // An issuer list that is already loaded is kept, so repeated Start calls do not query
            // the repository again until Stop has cleared it.
            if (_emitentes.Any()) return;

            _emitentes = _pessoaRepositoryRead
                .Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo()))
                .OfType<Emitente>()
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Each pass checks the stop flag, skips the pass and waits when a round is already marked
        /// as running, and otherwise syncs every loaded issuer one after another before pausing.
        /// SincronizarAsync catches its own exceptions, so this catch only sees failures outside
        /// it, such as enumerating the issuer list. Those failures are logged and end the loop for
        /// good.
        /// </summary>
        private async void ThreadSincronizarAsync()
        {
            while (true)
            {
                try
                {
                    // Checked at the top of each pass, right after the pause, so a Stop that wakes
                    // the wait ends the loop on the next pass.
                    if (_parar) break;

                    if (_sincronizando)
                    {
                        Pausa();
                        continue;
                    }
                    _sincronizando = true;

                    foreach (Emitente emitente in _emitentes)
                        await SincronizarAsync(emitente);
                }
                catch (Exception e)
                {
                    ZenrizoContabilLog.CriarLog(e.Message, true);
                    break;
                }
                finally
                {
                    _sincronizando = false;
                }
                // Reached only after a completed round. The skip branch above waits on its own
                // before continuing.
                Pausa();
            }
        }

        /// <summary>
        /// Decides how long to wait between rounds. A value of 0 becomes 30, so a first round with
        /// no enabled issuer still waits 30 minutes. In the test environment the value is forced to
        /// 1 minute on every call.
        /// </summary>
        private static void Pausa()
        {
            if (AmbienteTeste.IsValid)
            {
                Intervalo = 1;
            }
            if (Intervalo == 0)
            {
                Intervalo = 30;
            }

            // Returns early when Stop sets the event. Otherwise it blocks for Intervalo minutes.
            _mre.WaitOne(TimeSpan.FromMinutes(Intervalo));
        }

        /// <summary>
        /// Builds an API client for the issuer and stops at once if the configuration disables
        /// sending. It then loads the issuer's not-synchronized tracking objects and hands each
        /// subtype, split by OfType, to its own method. The status poll runs afterwards, even when
        /// nothing was pending.
        /// </summary>
        private async Task SincronizarAsync(Emitente emitente)
        {
            try
            {
                ApiZenrizoContabilService api = CriarApi(emitente.Id.ToString());
                if (api.IsNull())
                {
                    return;
                }

                var objetosASincronizar = _objetoZenrizoContabilRepositoryRead.Find(ObjetoZenrizoContabilSpecifications.PorEmpresa(ObjetoZenrizoContabilSpecifications.PorNaoSincronizado(), emitente.Id))
                    .ToListEmptyWhenNull();

                if (objetosASincronizar.Any())
                {
                    // The three senders run in order. Because each one logs and rethrows, a
                    // failure in one skips the senders after it and the status poll for this
                    // issuer, but the catch below keeps the loop going to the next issuer.
                    await SincronizarMovimentacoesAsync(api, emitente.Id.ToString(), objetosASincronizar.OfType<MovimentacaoSincronizacaoZenrizoContabil>());
                    await SincronizarConhecimentosTransporteEletronicoAsync(api, emitente.Id.ToString(), objetosASincronizar.OfType<ConhecimentoTransporteEletronicoSincronizacaoZenrizoContabil>());
                    await SincronizarManifestoEletronicoDocumentoFiscalAsync(api, emitente, objetosASincronizar.OfType<ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil>());

                    ZenrizoContabilLog.CriarLog("--- Sincronização finalizada ---", false);
                }

                await ObterRetornoSincronizacaoAsync(api, emitente);
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"SincronizarAsync: {e.Message}", true);
            }
        }

        /// <summary>
        /// Returns null when either the sending permission or the validity flag in the company
        /// configuration is false, and SincronizarAsync treats null as "skip this issuer".
        /// </summary>
        private ApiZenrizoContabilService CriarApi(string idEmpresa)
        {
            Configuracao configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            if (!configuracao.Geral.PermitirEnvioDeArquivosFiscaisZenrizoContabil.Valor) return null;
            if (!configuracao.Geral.ZenrizoContabilValido) return null;

            Intervalo = 30;

            // The proxy is null when the server configuration or its general section is missing.
            IWebProxy proxy = _configuracaoServidorRepositoryRead.Get(idEmpresa)?.Geral?.ObterProxy();
            return new ApiZenrizoContabilService(configuracao.Geral.TokenZenrizoContabil.Valor, proxy);
        }

        private async Task SincronizarMovimentacoesAsync(ApiZenrizoContabilService api, string idEmpresa, IEnumerable<MovimentacaoSincronizacaoZenrizoContabil> movimentacoes)
        {
            try
            {
                if (!movimentacoes.Any()) return;

                Configuracao configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                var index = 0;
                int total = movimentacoes.Count();

                while (index < total)
                {
                    List<MovimentacaoSincronizacaoZenrizoContabil> sincronizar = movimentacoes.Skip(index)
                        .Take(100)
                        .ToListEmptyWhenNull();

                    // A slice can only be empty if the sequence shrank after it was counted, so
                    // this guards the loop against spinning.
                    if (sincronizar.IsEmpty()) break;

                    List<MovimentacaoZenrizoContabil> objetos = ObterMovimentacoes(
                        sincronizar.Select(m => m.Referencia)
                        , configuracao.Geral.EmpresaRelacionadaZenrizoContabil.Valor
                        , idEmpresa).ToListEmptyWhenNull();

                    // An empty projection ends the method. The tracking objects of this slice keep
                    // their current status, and later slices wait for the next round.
                    if (objetos.IsEmpty()) return;

                    List<MovimentacaoZenrizoContabil> objetosValidos = objetos.Where(x => x.IsNotNull() && x.xml_encontrado).ToList();
                    await api.PostAsync(objetosValidos);

                    // Documents with a cancellation file are sent again with ftp_file pointing at
                    // that file, so both the authorization and the cancellation reach the API.
                    List<MovimentacaoZenrizoContabil> objetosCanceladosAutorizados = objetosValidos.Where(x => !x.ftp_file_cancelamento.IsNullOrEmpty())
                        .Select(x =>
                        {
                            x.ftp_file = x.ftp_file_cancelamento;
                            return x;
                        })
                        .Where(x => x.xml_encontrado)
                        .ToList();

                    if (objetosCanceladosAutorizados.Any())
                        await api.PostAsync(objetosCanceladosAutorizados);

                    // Keyed by id_sistema. ToDictionary throws on a duplicate key, and the catch
                    // below logs that error and rethrows it.
                    Dictionary<string, MovimentacaoZenrizoContabil> movimentacoesEncontradas = objetosValidos.Where(x => x.IsNotNull()).ToDictionary(x => x.id_sistema);
                    foreach (MovimentacaoSincronizacaoZenrizoContabil sincronizado in sincronizar)
                    {
                        // Matching uses the string form of the reference ObjectId. A reference
                        // with no projection, or one whose XML was not found, is marked
                        // XmlNaoEncontrado and is not set as synchronized.
                        if (!movimentacoesEncontradas.TryGetValue(sincronizado.Referencia.ToString(), out MovimentacaoZenrizoContabil objeto) || !objeto.xml_encontrado)
                        {
                            sincronizado.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.XmlNaoEncontrado);
                            continue;
                        }

                        sincronizado.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.Todo);
                        sincronizado.SetarSincronizado();
                    }
                    _objetoZenrizoContabilRepositoryWrite.Update(sincronizar);

                    // Advancing by the slice's actual count keeps index in step with Skip even
                    // when the last slice is shorter than 100.
                    index += sincronizar.Count;
                }
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"SincronizarMovimentacoes: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Loads the movements by id and keeps only those of the DocumentoFiscal subtype, dropping
        /// other movement types. It projects each one with the company's NFS-e standard. Select is
        /// deferred, so Morfar runs when the caller enumerates the result, outside this try block.
        /// </summary>
        private IEnumerable<MovimentacaoZenrizoContabil> ObterMovimentacoes(IEnumerable<ObjectId> ids, string empresaRelacionada, string idEmpresa)
        {
            try
            {
                var movimentacoes = _movimentacaoRepositoryRead.GetIn(x => x.Id, ids)
                    .OfType<DocumentoFiscal>()
                    .ToListEmptyWhenNull();

                // When the server configuration or NFS-e parameters are missing, the Zenrizo2
                // standard is used for the projection.
                PadraoNfse padraoNfse = _configuracaoServidorRepositoryRead.Get(idEmpresa)?.NFe?.ParametrosNfse?.PadraoNfse ?? PadraoNfse.Zenrizo2;

                return movimentacoes.Any() ? movimentacoes.Select(movimentacao => MovimentacaoProjection.Morfar(movimentacao, empresaRelacionada, padraoNfse)) : Enumerable.Empty<MovimentacaoZenrizoContabil>();
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"ObterMovimentacoes: {e.Message}", true);
                return Enumerable.Empty<MovimentacaoZenrizoContabil>();
            }
        }

        /// <summary>
        /// Same flow as the movement sender, but paged by a page number: page 2 takes
        /// Skip(200).Take(100). There is no cancellation pass, and every non-null projection is
        /// posted whether or not its XML was found.
        /// </summary>
        private async Task SincronizarConhecimentosTransporteEletronicoAsync(ApiZenrizoContabilService api, string idEmpresa, IEnumerable<ConhecimentoTransporteEletronicoSincronizacaoZenrizoContabil> ctes)
        {
            try
            {
                if (!ctes.Any()) return;

                Configuracao configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                var pagina = 0;
                while (true)
                {
                    // A deferred query. Any, Select, the foreach and Update each enumerate ctes
                    // again from the page offset.
                    IEnumerable<ConhecimentoTransporteEletronicoSincronizacaoZenrizoContabil> sincronizar = ctes.Skip(pagina * 100).Take(100);
                    if (!sincronizar.Any()) break;

                    List<MovimentacaoZenrizoContabil> objetos = ObterConhecimentosTransporteEletronico(
                        sincronizar.Select(cte => cte.Referencia)
                        , configuracao.Geral.EmpresaRelacionadaZenrizoContabil.Valor).ToListEmptyWhenNull();

                    await api.PostAsync(objetos.Where(x => x.IsNotNull()));
                    foreach (ConhecimentoTransporteEletronicoSincronizacaoZenrizoContabil sincronizado in sincronizar)
                    {
                        // A linear search per tracking object, matching id_sistema against the
                        // reference's string form. A missing match or a missing XML gives
                        // XmlNaoEncontrado.
                        MovimentacaoZenrizoContabil objeto = objetos.FirstOrDefault(x => x.id_sistema.Equals(sincronizado.Referencia.ToString()));

                        if (objeto.IsNull() || !objeto.xml_encontrado)
                        {
                            sincronizado.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.XmlNaoEncontrado);
                            continue;
                        }

                        sincronizado.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.Todo);
                        sincronizado.SetarSincronizado();
                    }
                    _objetoZenrizoContabilRepositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"SincronizarConhecimentosTransporteEletronico: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Unlike ObterMovimentacoes, no subtype filter and no NFS-e standard apply here. Any
        /// repository error is logged and turned into an empty result, which marks the whole page
        /// XmlNaoEncontrado.
        /// </summary>
        private IEnumerable<MovimentacaoZenrizoContabil> ObterConhecimentosTransporteEletronico(IEnumerable<ObjectId> ids, string empresaRelacionada)
        {
            try
            {
                IEnumerable<ConhecimentoTransporteEletronico> ctes = _conhecimentoTransporteEletronicoRepositoryRead.GetIn(x => x.Id, ids);
                return ctes.Any() ? ctes.Select(cte => ConhecimentoTransporteEletronicoProjection.Morfar(cte, empresaRelacionada)) : Enumerable.Empty<MovimentacaoZenrizoContabil>();
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"ObterConhecimentosTransporteEletronico: {e.Message}", true);
                return Enumerable.Empty<MovimentacaoZenrizoContabil>();
            }
        }

        /// <summary>
        /// Mirrors the CT-e sender, but takes the whole issuer because the projection also needs
        /// the issuer's CPF/CNPJ.
        /// </summary>
        private async Task SincronizarManifestoEletronicoDocumentoFiscalAsync(ApiZenrizoContabilService api, Emitente emitente, IEnumerable<ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil> mdfes)
        {
            try
            {
                if (!mdfes.Any()) return;

                Configuracao configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

                var pagina = 0;
                while (true)
                {
                    // Page n covers items n*100 to n*100+99. The loop stops at the first page with
                    // no items.
                    IEnumerable<ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil> sincronizar = mdfes.Skip(pagina * 100).Take(100);
                    if (!sincronizar.Any()) break;

                    List<MovimentacaoZenrizoContabil> objetos = ObterManifestosEletronicoDocumentoFiscal(
                        sincronizar.Select(mdfe => mdfe.Referencia),
                        configuracao.Geral.EmpresaRelacionadaZenrizoContabil.Valor,
                        emitente.CpfCnpj).ToListEmptyWhenNull();

                    await api.PostAsync(objetos.Where(x => x.IsNotNull()));
                    foreach (ManifestoEletronicoDocumentoFiscalSincronizacaoZenrizoContabil sincronizado in sincronizar)
                    {
                        MovimentacaoZenrizoContabil objeto = objetos.FirstOrDefault(x => x.id_sistema.Equals(sincronizado.Referencia.ToString()));

                        if (objeto.IsNull() || !objeto.xml_encontrado)
                        {
                            sincronizado.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.XmlNaoEncontrado);
                            continue;
                        }

                        sincronizado.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.Todo);
                        sincronizado.SetarSincronizado();
                    }
                    _objetoZenrizoContabilRepositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"SincronizarManifestosEletronicoDocumentoFiscal: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Passes the issuer's CPF/CNPJ to each projection. Any repository error is logged and
        /// yields an empty sequence.
        /// </summary>
        private IEnumerable<MovimentacaoZenrizoContabil> ObterManifestosEletronicoDocumentoFiscal(IEnumerable<ObjectId> ids, string empresaRelacionada, string cpfCnpjEmpresa)
        {
            try
            {
                IEnumerable<ManifestoEletronicoDocumentoFiscal> mdfes = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetIn(x => x.Id, ids);
                return mdfes.Any() ? mdfes.Select(mdfe => ManifestoEletronicoDocumentoFiscalProjection.Morfar(mdfe, empresaRelacionada, cpfCnpjEmpresa)) : Enumerable.Empty<MovimentacaoZenrizoContabil>();
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"ObterManifestosEletronicoDocumentoFiscal: {e.Message}", true);
                return Enumerable.Empty<MovimentacaoZenrizoContabil>();
            }
        }

        /// <summary>
        /// Loads the issuer's tracking objects whose return status is not EnviadoComSucesso. It
        /// asks the API for their status 100 at a time and applies each answer to the matching
        /// object. Exceptions here are logged and rethrown to SincronizarAsync.
        /// </summary>
        private async Task ObterRetornoSincronizacaoAsync(ApiZenrizoContabilService api, Emitente emitente)
        {
            List<ObjetoZenrizoContabil> objetosComRetornoPendente = _objetoZenrizoContabilRepositoryRead.Find(ObjetoZenrizoContabilSpecifications.PorEmpresa(ObjetoZenrizoContabilSpecifications.PorRetornoDiferenteEnviadoComSucesso(), emitente.Id))
                .ToListEmptyWhenNull();

            if (!objetosComRetornoPendente.Any()) return;

            Configuracao configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

            try
            {
                var pagina = 0;
                while (true)
                {
                    IEnumerable<ObjetoZenrizoContabil> sincronizar = objetosComRetornoPendente.Skip(pagina * 100).Take(100);

                    // Identifiers come from ObterMovimentacoes, so only references that resolve to
                    // fiscal-document movements with a non-empty id_sistema produce a status
                    // request.
                    List<StatusDocumento> statusDocumentos = ObterMovimentacoes(sincronizar.Select(movimentacao => movimentacao.Referencia), configuracao.Geral.EmpresaRelacionadaZenrizoContabil.Valor, emitente.Id.ToString())
                        .ToListEmptyWhenNull()
                        .Where(x => x.IsNotNull() && !string.IsNullOrEmpty(x.id_sistema))
                        .Select(y => StatusDocumento.Criar().ComIdentificador(y.id_sistema))
                        .ToListEmptyWhenNull();

                    // The first page that yields no identifiers ends the polling, even if later
                    // pages exist.
                    if (!statusDocumentos.Any()) break;

                    var solicitarStatus = SolicitarStatusDocumento.Criar()
                        .ComEmpresaRelacionada(configuracao.Geral.EmpresaRelacionadaZenrizoContabil.Valor)
                        .ComDocumentos(statusDocumentos);

                    await api.PostAsync<IEnumerable<RetornoArquivo>>(solicitarStatus.EndPoint, solicitarStatus)
                        .ContinueWith(task =>
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                // A faulted request leaves every object of the page unchanged and
                                // unsaved.
                                if (task.IsFaulted) return;

                                foreach (RetornoArquivo retornoArquivo in task.Result)
                                {
                                    // Answers are matched to objects by comparing the reference's
                                    // string form with the returned identificador. Unmatched
                                    // answers are ignored.
                                    ObjetoZenrizoContabil objeto = objetosComRetornoPendente.FirstOrDefault(x => x.Referencia.ToString().Equals(retornoArquivo.identificador));
                                    if (objeto.IsNull()) continue;

                                    switch (retornoArquivo.status)
                                    {
                                        // A "200" answer marks the object synchronized and
                                        // EnviadoComSucesso, which takes it out of the
                                        // pending-return query in later rounds.
                                        case "200":
                                            objeto.SetarSincronizado();
                                            objeto.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.EnviadoComSucesso);
                                            continue;
                                        // "400" and "404" clear the synchronized mark so the
                                        // object can match the not-synchronized query again, with
                                        // ComFalhaDeEnvio or NaoEncontrado as its status.
                                        case "400":
                                            objeto.SetarNaoSincronizado();
                                            objeto.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.ComFalhaDeEnvio);
                                            continue;
                                        case "404":
                                            objeto.SetarNaoSincronizado();
                                            objeto.SetarStatusObjetoZenrizoContabil(StatusObjetoZenrizoContabil.NaoEncontrado);
                                            continue;
                                        // Any other status leaves the object as it was, though it
                                        // is still part of the page saved below.
                                        default:
                                            continue;
                                    }
                                }
                                // Saves the whole page of up to 100 objects, including those that
                                // had no matching answer.
                                _objetoZenrizoContabilRepositoryWrite.Update(sincronizar);
                            });
                        });

                    pagina++;
                }
            }
            catch (Exception e)
            {
                ZenrizoContabilLog.CriarLog($"ObterRetornoSincronizacaoAsync: {e.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// When any accountant allows the Zenrizo panel, the first such accountant is registered as
        /// a "contador" user. The pk returned by that call then links the company user registered
        /// next. Any exception, including an e-mail without '@' (IndexOf gives -1 and Substring
        /// throws), makes the method return null.
        /// </summary>
        public async Task<object> GerarCredenciaisRotinaAsync(PessoaDto emitente, List<PessoaDto> contabilistas)
        {
            try
            {
                var api = new ApiZenrizoContabilService();
                string cnpjAtualizado = null;

                if (contabilistas.Any(x => x.Fisica?.Contabilista?.PermitirPainelZenrizoContabil == true))
                {
                    PessoaDto contabilPermitidoPainelZenrizo = contabilistas.FirstOrDefault(x => x.Fisica?.Contabilista?.PermitirPainelZenrizoContabil == true);
                    string email = contabilPermitidoPainelZenrizo.EmailPrincipal.Endereco;
                    dynamic senha = GerarSenhaUsuario();

                    dynamic usuario = Usuario.Criar()
                        .ComCnpj(contabilPermitidoPainelZenrizo.CpfCnpj)
                        .ComEmail(email)
                        .ComNome(contabilPermitidoPainelZenrizo.Nome)
                        .ComRazaoSocial(contabilPermitidoPainelZenrizo.Nome)
                        .ComTelefone(string.IsNullOrEmpty(contabilPermitidoPainelZenrizo.TelefonePrincipal.Numero) ? emitente.TelefonePrincipal.Numero : contabilPermitidoPainelZenrizo.TelefonePrincipal.Numero)
                        .ComSenha(senha)
                        .ComTipoCadastro("contador")
                        .ComCadastroAutomatico(true);

                    dynamic response = await api.Post<Usuario>(usuario.EndPoint, usuario);
                    // Stays null when no accountant qualifies, so the company user is then
                    // registered with a null accountant link.
                    cnpjAtualizado = response.usuario_pk;
                }

                string email1 = emitente.EmailPrincipal.Endereco;
                dynamic senha1 = GerarSenhaUsuario();

                dynamic usuario1 = Usuario.Criar()
                    .ComCnpj(emitente.CpfCnpj)
                    .ComEmail(email1)
                    .ComNome(email1.Substring(0, email1.IndexOf('@')))
                    .ComRazaoSocial(emitente.Nome)
                    .ComTelefone(emitente.TelefonePrincipal.Numero)
                    .ComSenha(senha1)
                    .ComContador(cnpjAtualizado)
                    .ComTipoCadastro("usuario")
                    .ComCadastroAutomatico(true);

                object response1 = await api.Post<Usuario>(usuario1.EndPoint, usuario1);

                return response1;
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends a GET to a relative path on a client built without token or proxy. Any failure
        /// returns null instead of an empty list.
        /// </summary>
        public async Task<IEnumerable<string>> ObterCnaesValidos()
        {
            try
            {
                var api = new ApiZenrizoContabilService();
                var urlCnaes = $"obter_cnaes_validos_para_cadastro_automatico/";
                List<string> cnaes = await api.Get<List<string>>(urlCnaes);
                return cnaes;
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a 23-character password: the fixed seven-letter prefix, then 12 random letters or
        /// digits, then 4 random digits. Each random character comes from a cryptographic generator
        /// through SortearCaractere.
        /// </summary>
        private object GerarSenhaUsuario()
        {
            const string alfanumericos = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
            const string digitos = "0123456789";

            using (var rng = RandomNumberGenerator.Create())
            {
                var sufixo = new char[16];
                for (var i = 0; i < sufixo.Length - 4; i++)
                    sufixo[i] = SortearCaractere(rng, alfanumericos);
                for (int i = sufixo.Length - 4; i < sufixo.Length; i++)
                    sufixo[i] = SortearCaractere(rng, digitos);

                return $"Zenrizo{new string(sufixo)}";
            }
        }

        private static char SortearCaractere(RandomNumberGenerator rng, string caracteres)
        {
            var buffer = new byte[1];
            // Rejection sampling keeps every character equally likely. For 62 alphanumerics, 256 %
            // 62 = 8, so the limit is 248 and bytes 248–255 are redrawn, leaving exactly 4 byte
            // values per character. For 10 digits the limit is 250, with 25 values per digit.
            int limite = 256 - (256 % caracteres.Length);
            do
            {
                rng.GetBytes(buffer);
            } while (buffer[0] >= limite);

            return caracteres[buffer[0] % caracteres.Length];
        }

        /// <summary>
        /// Clears the flags first, then sets the event so a pending Pausa returns and the loop sees
        /// _parar. It waits up to three seconds for the thread, then aborts it and empties the
        /// shared issuer list so a later Start reloads issuers. Exceptions are swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                _sincronizando = false;
                _parar = true;
                _mre.Set();
                _thread?.Join(3000);
                _thread?.Abort();
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch (Exception) { }
        }

        #endregion
    }
}
