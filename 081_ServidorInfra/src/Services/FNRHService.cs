/*
 * Runs a background loop that, for every active issuer company, sends locally queued hospedagem
 * records to a remote reservation API through FNRHApiService. Start caches the issuers and
 * launches a low-priority thread, which runs one pass and then waits up to a minute on a shared
 * ManualResetEvent. Stop sets that event to wake it early. Each pass rebuilds the shared _api
 * client from the company's configuration, then handles each unsynchronized record in turn:
 * create, cancel or update the reservation, link guests, check in or out, and read back the remote
 * status. Each record is saved afterwards, and any error is kept on the record and published as a
 * notification.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FNRH;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.FNRH;
using MelriRa.Infrastructure.Crosscutting.Service.FNRH.Classes.Check;
using MelriRa.Infrastructure.Crosscutting.Service.FNRH.Classes.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Service.FNRH.Classes.Reservas;
using MelriRa.Infrastructure.Crosscutting.Service.FNRH.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace Servidor.Infra.Services
{
    /// <summary>
    /// Stop relies on the event and thread that Start creates, and both methods swallow any
    /// exception in their empty catch blocks.
    /// </summary>
    public class FNRHService : IFNRHService
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<ObjetoFNRH> _objetoFNRHRepositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoFNRH> _objetoFNRHRepositoryWrite;
        private readonly IRepositoryRead<Hospedagem> _hospedagemRepositoryRead;
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// The worker thread that runs ThreadSincronizarAsync; Stop waits on it for up to three
        /// seconds.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// Static, so all instances share it. Pausa blocks on it for up to one minute, and once
        /// Stop sets it the event stays signalled, so later waits return at once.
        /// </summary>
        private static ManualResetEvent _mre;
        /// <summary>
        /// Read at the top of each loop iteration; once Stop sets it, the next iteration breaks out
        /// of the loop.
        /// </summary>
        private bool _parar;
        /// <summary>
        /// While set, the loop only pauses and does not start another pass. The finally block after
        /// each pass clears it, and so does Stop.
        /// </summary>
        private bool _sincronizando;
        /// <summary>
        /// Replaced for each issuer in SincronizarAsync. Every API helper below uses whatever
        /// instance was last assigned, so they are only valid inside that issuer's pass.
        /// </summary>
        private FNRHApiService _api;
        /// <summary>
        /// Static cache of active issuers, filled once by CarregarEmpresas and emptied by Stop so
        /// the next Start queries again.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();

        /// <summary>
        /// The log is initialised before anything else, so later sync steps can write to it. All
        /// dependencies are resolved once here through IInstanciaService.
        /// </summary>
        public FNRHService(IInstanciaService instanciaService)
        {
            FNRHApiLog.Init();
            _hospedagemRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Hospedagem>>();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _objetoFNRHRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ObjetoFNRH>>();
            _objetoFNRHRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ObjetoFNRH>>();
            _eventPublisher = instanciaService.RetornarInstancia<IEventPublisher>();
        }

        /// <summary>
        /// The issuers are loaded before the thread starts so the first pass has work. _parar and
        /// _mre are set before _thread.Start because the loop reads the flag and waits on the event
        /// straight away.
        /// </summary>
        public void Start()
        {
            try
            {
                CarregarEmpresas();

                _thread = new Thread(ThreadSincronizarAsync) { Priority = ThreadPriority.Lowest };
                _parar = false;
                _mre = new ManualResetEvent(false);
                _thread.Start();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Queries active persons restricted to issuers and keeps only the Emitente instances. The
        /// result becomes a list, empty when the query yields null.
        /// </summary>
        private void CarregarEmpresas()
        {
            // An already filled cache is kept, so repeated Start calls do not query again.
            if (_emitentes.Any())
                return;

            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo()))
                .OfType<Emitente>()
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Each iteration checks the stop flag, runs one pass over every cached issuer and then
        /// pauses. An exception that escapes a pass is logged and ends the loop for good.
        /// </summary>
        private async void ThreadSincronizarAsync()
        {
            while (true)
            {
                try
                {
                    if (_parar)
                        break;

                    // A pass that is still flagged as running is not started again; the loop waits
                    // for the next tick instead.
                    if (_sincronizando)
                    {
                        Pausa();
                        continue;
                    }

                    _sincronizando = true;
                    // Issuers are awaited one after another, so _api holds the current issuer's
                    // client for that issuer's whole pass.
                    foreach (var emitente in _emitentes)
                        await SincronizarAsync(emitente);
                }
                catch (Exception ex)
                {
                    FNRHApiLog.CriarLog(ex.Message, true);
                    // Leaving the loop here means no further passes run until the service is
                    // started again.
                    break;
                }
                finally
                {
                    // Cleared on success and on failure alike, before the pause, so the next
                    // iteration can start a new pass.
                    _sincronizando = false;
                }

                // Returns after one minute, or as soon as Stop signals the event; the loop then
                // sees _parar and exits.
                Pausa();
            }
        }

        private static void Pausa()
        {
            _mre.WaitOne(TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// Builds the issuer's API client and skips the issuer when CriarApi returns null. It then
        /// loads the company's records that are not yet synchronized. OfType keeps only
        /// HospedagemFNRH items, so any other ObjetoFNRH kinds are left untouched. Errors are
        /// logged and swallowed, so the remaining issuers still run.
        /// </summary>
        private async Task SincronizarAsync(Emitente emitente)
        {
            try
            {
                // Overwrites the shared client that the helpers called below will use.
                _api = CriarApi(emitente.Id.ToString());

                if (_api.IsNull())
                    return;

                var atualizacoes = _objetoFNRHRepositoryRead.Find(ObjetoFNRHSpecifications.PorEmpresa(ObjetoFNRHSpecifications.PorNaoSincronizado(), emitente.Id))
                    .ToListEmptyWhenNull();

                if (atualizacoes.Any())
                {
                    await SincronizarHospedagensAsync(emitente.Id.ToString(), atualizacoes.OfType<HospedagemFNRH>());
                    FNRHApiLog.CriarLog("--- Sincronização finalizada ---", false);
                }
            }
            catch (Exception ex)
            {
                FNRHApiLog.CriarLog($"SincronizarAsync: {ex.Message}", true);
            }
        }

        /// <summary>
        /// Reads the company configuration and returns null unless the access, secret and
        /// responsible keys are all non-empty. The server configuration is optional: the
        /// null-conditional chain yields a null proxy when it or its Geral section is missing. The
        /// homologation flag chooses the environment passed to the client.
        /// </summary>
        private FNRHApiService CriarApi(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            if (string.IsNullOrEmpty(configuracao.Geral.AccessKeyFNRH.Valor))
                return null;

            if (string.IsNullOrEmpty(configuracao.Geral.SecretKeyFNRH.Valor))
                return null;

            if (string.IsNullOrEmpty(configuracao.Geral.ResponsavelKeyFNRH.Valor))
                return null;

            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);
            IWebProxy proxy = configuracaoServidor?.Geral?.ObterProxy();
            return new FNRHApiService(configuracao.Geral.UtilizarAmbienteHomologacaoFNRH.Valor, configuracao.Geral.AccessKeyFNRH.Valor, configuracao.Geral.SecretKeyFNRH.Valor, configuracao.Geral.ResponsavelKeyFNRH.Valor, proxy);
        }

        /// <summary>
        /// Processes the records in pages of 100, one record at a time. For example, 250 records
        /// give page 0 (items 0–99), page 1 (100–199) and page 2 (200–249), and page 3 is empty and
        /// ends the loop. Errors are logged and rethrown to SincronizarAsync.
        /// </summary>
        private async Task SincronizarHospedagensAsync(string idEmpresa, IEnumerable<HospedagemFNRH> atualizacoes)
        {
            try
            {
                if (!atualizacoes.Any())
                    return;

                int pagina = 0;
                while (true)
                {
                    var paginacao = atualizacoes.Skip(pagina * 100).Take(100);
                    if (!paginacao.Any())
                        break;

                    foreach (var registroHospedagem in paginacao)
                        await ObterHospedagemEnviarPortalAsync(idEmpresa, registroHospedagem);

                    pagina++;
                }
            }
            catch (Exception ex)
            {
                FNRHApiLog.CriarLog($"SincronizarDisponibilidadeTarifas: {ex.Message}", true);
                throw;
            }
        }

        /// <summary>
        /// Moves one record through its remote lifecycle in a fixed order. It creates the
        /// reservation when there is no remote id, cancels when Status is 5, updates dates when the
        /// period changed, links guests when the counts differ, then checks in or out from the
        /// history. Finally it reads back the remote status label. Creation comes first because
        /// every later call needs IdFNRH.
        /// </summary>
        private async Task ObterHospedagemEnviarPortalAsync(string idEmpresa, HospedagemFNRH registroHospedagem)
        {
            try
            {
                // Finds the local hospedagem by the record's reference among the company's active
                // hospedagens.
                var hospedagem = _hospedagemRepositoryRead.FindOne(HospedagemSpecifications.PorReferencia(EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa), registroHospedagem.Referencia));
                // A record whose stored remote status is "Cancelada" is skipped. The finally block
                // still runs on this return, so the record is marked and saved.
                if (!registroHospedagem.StatusFNRH.IsNullOrEmpty() && registroHospedagem.StatusFNRH.Equals("Cancelada"))
                    return;

                if (registroHospedagem.IdFNRH.IsNullOrEmpty())
                    await CriarReservaAsync(hospedagem, registroHospedagem);

                // Status 5 sends the cancellation, clears the error, stores "Cancelada" so later
                // passes skip the record, and saves. The finally block saves once more.
                if (registroHospedagem.Status == 5)
                {
                    await CancelarReservaAsync(registroHospedagem);
                    registroHospedagem.SetarSincronizado();
                    registroHospedagem.SetarMensagemErro("");
                    registroHospedagem.SetarStatusFNRH("Cancelada");
                    _objetoFNRHRepositoryWrite.Update(registroHospedagem);
                    return;
                }

                if (registroHospedagem.PeriodoHospedagemAtualizado)
                    await AtualizarReservaAsync(hospedagem, registroHospedagem);


                // A null id list gives a null count, which never equals an int, so the guest step
                // runs. For example, 3 local guests against 2 stored ids loops over all three, and
                // ids already stored are skipped inside.
                int totalHospedes = hospedagem.Hospedes.Count();
                int? totalHospedesFnrh = registroHospedagem.ListaHospedesIds?.Count;
                if (totalHospedes != totalHospedesFnrh)
                {
                    foreach (var hospede in hospedagem.Hospedes)
                        await CriarVincularHospedeAsync(hospedagem, registroHospedagem, hospede);

                    registroHospedagem.SetarSincronizado();
                }

                // Check-in needs a history entry whose old situation contains "Reservado", another
                // containing "Ocupado", no "check-out" title and a remote id. Because of the
                // check-out test, at most one of check-in and check-out runs per call.
                if (hospedagem.Historicos.Any(x => x.SituacaoAntiga.Contains("Reservado")))
                {
                    if (hospedagem.Historicos.Any(x => x.SituacaoAntiga.Contains("Ocupado")))
                    {
                        if (!hospedagem.Historicos.Any(x => x.Titulo.Contains("check-out")) && !registroHospedagem.IdFNRH.IsNullOrEmpty())
                        {
                            await RealizarCheckinAsync(hospedagem, registroHospedagem);
                            registroHospedagem.SetarSincronizado();
                        }
                    }
                }

                // Any history title containing "check-out" triggers the checkout, provided the
                // reservation exists remotely.
                if (hospedagem.Historicos.Any(x => x.Titulo.Contains("check-out")) && !registroHospedagem.IdFNRH.IsNullOrEmpty())
                {
                    await RealizarCheckoutAsync(hospedagem, registroHospedagem);
                    registroHospedagem.SetarSincronizado();
                }

                registroHospedagem.SetarMensagemErro("");
                registroHospedagem.SetarSincronizado();

                // The remote status label stored here is what later makes the "Cancelada" test
                // skip the record.
                var api = await ObterHospedem(registroHospedagem.IdFNRH);
                registroHospedagem.SetarStatusFNRH(api.reserva.situacao_reserva_label);

                _objetoFNRHRepositoryWrite.Update(registroHospedagem);
            }
            catch (Exception ex)
            {
                // The error is logged, stored on the record and published as a notification. When
                // a remote id exists, the remote status is read again, and a "Concluída" label
                // clears the stored error while any other label keeps it.
                string mensagem = $"Erro Atualizando reserva {registroHospedagem.IdFNRH}: {ex.Message}";
                FNRHApiLog.CriarLog(mensagem, true);
                registroHospedagem.SetarMensagemErro(ex.Message);
                NotificarErro(registroHospedagem.Referencia.ToString(), registroHospedagem.IdFNRH, mensagem, idEmpresa);
                if (!registroHospedagem.IdFNRH.IsNullOrEmpty())
                {
                    var api = await ObterHospedem(registroHospedagem.IdFNRH);
                    registroHospedagem.SetarMensagemErro(api.reserva.situacao_reserva_label.Equals("Concluída") ? "" : ex.Message);
                    registroHospedagem.SetarStatusFNRH(api.reserva.situacao_reserva_label);
                }
            }
            finally
            {
                // Runs on every outcome, including the early returns, so each handled record is
                // saved with SetarSincronizado applied and any error text kept.
                registroHospedagem.SetarSincronizado();
                _objetoFNRHRepositoryWrite.Update(registroHospedagem);
            }
        }

        /// <summary>
        /// Posts the reservation and stores the returned reserva_id as IdFNRH, which every later
        /// step for this record depends on.
        /// </summary>
        private async Task CriarReservaAsync(Hospedagem hospedagem, HospedagemFNRH registroHospedagem)
        {
            var reserva = MontarReserva(hospedagem, registroHospedagem);
            var postResponseReserva = await _api.PostAsync<ReservaResponse>(reserva);
            FNRHApiLog.CriarLog($"Criada hospedagem id: {postResponseReserva.reserva.reserva_id} Numero: {hospedagem.NumeroSequenciaNumeracao}", false);
            registroHospedagem.SetarIdFnrh(postResponseReserva.reserva.reserva_id);
        }

        /// <summary>
        /// Dates come from the tracking record formatted yyyy-MM-dd, and the guest counts come from
        /// the hospedagem. The origin is "OTA" when IdReservaHunit is filled and "MEIOHOSPEDAGEM"
        /// otherwise.
        /// </summary>
        private Reserva MontarReserva(Hospedagem hospedagem, HospedagemFNRH registroHospedagem)
        {
            return Reserva.Criar()
                .ComNumeroReserva(hospedagem.NumeroSequenciaNumeracao.ToString())
                .ComNumeroReservaOta(hospedagem.IdReservaHunit)
                .ComDataEntrada(registroHospedagem.DataInicial.ToString("yyyy-MM-dd"))
                .ComDataSaida(registroHospedagem.DataFinal.ToString("yyyy-MM-dd"))
                .ComQuantidadeAdultos(hospedagem.Adultos)
                .ComQuantidadeCriancas(hospedagem.Criancas)
                .ComOrigemReservaId(hospedagem.IdReservaHunit.IsNullOrEmpty() ? "MEIOHOSPEDAGEM" : "OTA");
        }

        /// <summary>
        /// Deletes the remote reservation by IdFNRH and saves the record. The caller then sets the
        /// cancelled status and saves it again.
        /// </summary>
        private async Task CancelarReservaAsync(HospedagemFNRH registroHospedagem)
        {
            await _api.DeleteAsync(registroHospedagem.IdFNRH);
            FNRHApiLog.CriarLog($"Cancelada hospedagem id: {registroHospedagem.IdFNRH}", false);
            registroHospedagem.SetarSincronizado();
            _objetoFNRHRepositoryWrite.Update(registroHospedagem);
        }

        /// <summary>
        /// Sends a PUT with the current dates and counts, then calls
        /// SetarPeriodoHospedagemAtualizado on the record.
        /// </summary>
        private async Task AtualizarReservaAsync(Hospedagem hospedagem, HospedagemFNRH registroHospedagem)
        {
            var reserva = MontarAtualizarReserva(registroHospedagem.IdFNRH, hospedagem, registroHospedagem);
            await _api.PutAsync(reserva);
            FNRHApiLog.CriarLog($"Atualizada hospedagem id: {registroHospedagem.IdFNRH} Numero: {hospedagem.NumeroSequenciaNumeracao}", false);
            registroHospedagem.SetarPeriodoHospedagemAtualizado();
        }

        /// <summary>
        /// Looks the guest up remotely by document and returns early when that person id is already
        /// stored on the record. When the remote nationality or gender is blank, the person is
        /// registered again from local codes and the new id is used. The guest is linked only if
        /// the data is now complete.
        /// </summary>
        private async Task CriarVincularHospedeAsync(Hospedagem hospedagem, HospedagemFNRH registroHospedagem, ClienteComanda hospede)
        {
            var consultarPessoa = MontarConsultarPessoa(hospede);
            var getResponse = await _api.GetAsync<PessoaResponse>(consultarPessoa);

            var pessoa = getResponse;
            string idPessoa = pessoa.dados.id;

            if (registroHospedagem.ListaHospedesIds.Contains(idPessoa))
                return;

            string nacionalidade = pessoa.dados.dado_pessoal.PaisNacionalidade_id.ToStringEmptyWhenNull();
            string deficiencia = pessoa.dados.dado_pessoal.deficiencia?.possui_deficiencia?.id ?? "";
            string tipoDeficiencia = pessoa.dados.dado_pessoal.deficiencia?.tipo_deficiencia?.id ?? "";
            string genero = pessoa.dados.dado_pessoal.genero?.id ?? "";
            string raca = pessoa.dados.dado_pessoal.raca_id?.id ?? "";
            // Falls back to the local guest's gender, race, disability and nationality codes,
            // mapped to the API's text values below.
            if (PessoaInvalida(nacionalidade, genero))
            {
                genero = ObterGenero(hospede.Genero.Codigo);
                raca = ObterRaca(hospede.Raca.Codigo);
                deficiencia = ObterDeficiencia(hospede.Deficiencia.Codigo);
                tipoDeficiencia = ObterTipoDeficiencia(hospede.OpcaoDeficiencia.Codigo);
                nacionalidade = hospede.Nacionalidade?.Sigla ?? "";

                // A residence country already present remotely is kept; otherwise the local
                // nationality code is used, or an empty string when that is null.
                string pais = pessoa.dados.contato.endereco.PaisResidencia_id ?? (hospede.Nacionalidade?.Sigla ?? "");

                pessoa.dados.contato.endereco.PaisResidencia_id = pais;

                var cadastrarHospede = MontarCadastroPessoa(pessoa, genero, raca, deficiencia, tipoDeficiencia, nacionalidade);
                var postResponsePessoa = await _api.PostAsync<CadastrarPessoaResponse>(cadastrarHospede);

                FNRHApiLog.CriarLog($"Atualizado registrado hóspede: {pessoa.dados.dado_pessoal.nome} com id: {postResponsePessoa.pessoa_id}", false);
                idPessoa = postResponsePessoa.pessoa_id;
            }

            // Rechecked with the filled values; a guest still missing nationality or gender is
            // neither linked nor added to ListaHospedesIds.
            if (!PessoaInvalida(nacionalidade, genero))
            {
                var adicionarHospedeReserva = MontarAdicionarPessoaReserva(registroHospedagem.IdFNRH, idPessoa, hospedagem, hospede, registroHospedagem);
                var hospedeResponse = await _api.PostAsync<Hospede>(adicionarHospedeReserva);

                FNRHApiLog.CriarLog($"Vinculado hóspede: {pessoa.dados.dado_pessoal.nome} com id: {idPessoa} na hospedagem {registroHospedagem.IdFNRH} Numero: {hospedagem.NumeroSequenciaNumeracao}", false);

                // The first adult linked while no responsible is set becomes responsible, and the
                // id stored is the returned hospede_id, not the person id.
                if (hospede.Adulto && registroHospedagem.IdResponsavel.IsNullOrEmpty())
                    registroHospedagem.SetarResponsavel(hospedeResponse.hospede_id);

                registroHospedagem.AdicionarHospede(idPessoa);
            }
        }

        /// <summary>
        /// Posts a check-in at DataInicial. The value is formatted as is, and the trailing Z is
        /// literal text in the format string.
        /// </summary>
        private async Task RealizarCheckinAsync(Hospedagem hospedagem, HospedagemFNRH registroHospedagem)
        {
            var checkin = Checkin.Criar()
                .ComIdReserva(registroHospedagem.IdFNRH)
                .ComHoraCheckin(registroHospedagem.DataInicial.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));

            var checkinResponse = await _api.PostAsync<CheckResponse>(checkin);

            FNRHApiLog.CriarLog($"Reserva: {registroHospedagem.IdFNRH}  Número: {hospedagem.NumeroSequenciaNumeracao}| Realizou Checkin !", false);
        }


        /// <summary>
        /// Posts a checkout at DataFinal plus three hours, in the same format. For example, 12:00
        /// on the end date becomes "…T15:00:00.000Z".
        /// </summary>
        private async Task RealizarCheckoutAsync(Hospedagem hospedagem, HospedagemFNRH registroHospedagem)
        {
            var checkout = Checkout.Criar()
                .ComIdReserva(registroHospedagem.IdFNRH)
                .ComHoraCheckout(registroHospedagem.DataFinal.AddHours(3).ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));

            var checkinResponse = await _api.PostAsync<CheckResponse>(checkout);

            FNRHApiLog.CriarLog($"Reserva: {registroHospedagem.IdFNRH}  Número: {hospedagem.NumeroSequenciaNumeracao}| Realizou Checkout !", false);
        }

        /// <summary>
        /// Same fields as MontarReserva plus the remote id, and without the origin, for the PUT
        /// request.
        /// </summary>
        private AtualizaReserva MontarAtualizarReserva(string id, Hospedagem hospedagem, HospedagemFNRH registroHospedagem)
        {
            return AtualizaReserva.Criar()
                .ComIdReserva(id)
                .ComNumeroReserva(hospedagem.NumeroSequenciaNumeracao.ToString())
                .ComNumeroReservaOta(hospedagem.IdReservaHunit)
                .ComDataEntrada(registroHospedagem.DataInicial.ToString("yyyy-MM-dd"))
                .ComDataSaida(registroHospedagem.DataFinal.ToString("yyyy-MM-dd"))
                .ComQuantidadeAdultos(hospedagem.Adultos)
                .ComQuantidadeCriancas(hospedagem.Criancas);
        }

        /// <summary>
        /// A missing document throws, and the record handler then stores and notifies the message.
        /// Dots, slashes and hyphens are removed first; exactly 11 characters means "CPF", and
        /// anything else means "PASSAPORTE". For example, "123.456.789-01" becomes 11 digits, so it
        /// is sent as CPF.
        /// </summary>
        private ConsultarPessoa MontarConsultarPessoa(ClienteComanda hospede)
        {
            if (hospede.PessoaDocumento.IsNullOrEmpty())
                throw new Exception($"Hóspede {hospede.PessoaNome} não possui documento informado, verifique!");

            return ConsultarPessoa
                .Criar()
                .ComTipoDocumento(hospede.PessoaDocumento.RemoverPontoBarraHifen().Length == 11 ? "CPF" : "PASSAPORTE")
                .ComNumeroDocumento(hospede.PessoaDocumento.RemoverPontoBarraHifen());
        }

        /// <summary>
        /// Copies the remote person's data and uppercases the supplied nationality, gender, race
        /// and disability. The disability type is sent only when deficiencia is exactly "SIM"; that
        /// check happens before uppercasing.
        /// </summary>
        private CadastrarPessoa MontarCadastroPessoa(PessoaResponse pessoa, string genero, string raca, string deficiencia, string tipoDeficiencia, string nacionalidade)
        {
            return CadastrarPessoa
                .Criar()
                .ComNome(pessoa.dados.dado_pessoal.nome.ToStringEmptyWhenNull())
                .ComNomeSocial(pessoa.dados.dado_pessoal.nome_social.ToStringEmptyWhenNull())
                .ComPaisNacionalidade(nacionalidade.ToUpper())
                .ComGenero(genero.ToUpper())
                .ComRaca(raca.ToUpper())
                .ComDeficiencia(deficiencia.ToUpper())
                .ComDataNascimento(pessoa.dados.dado_pessoal.data_nascimento.ToStringEmptyWhenNull())
                .ComTipoDeficiencia(deficiencia.Equals("SIM") ? tipoDeficiencia.ToUpper() : "")
                .ComNumeroDocumento(pessoa.dados.documento.numero_documento.ToStringEmptyWhenNull())
                .ComTipoDocumento(pessoa.dados.documento.tipo_documento.id.ToStringEmptyWhenNull())
                .ComEmail(pessoa.dados.contato.email.ToStringEmptyWhenNull())
                .ComTelefone(pessoa.dados.contato.telefone.ToStringEmptyWhenNull())
                .ComCep(pessoa.dados.contato.endereco.cep.ToStringEmptyWhenNull())
                .ComLogradouro(pessoa.dados.contato.endereco.logradouro.ToStringEmptyWhenNull())
                .ComNumero(pessoa.dados.contato.endereco.numero.ToStringEmptyWhenNull())
                .ComComplemento(pessoa.dados.contato.endereco.complemento.ToStringEmptyWhenNull())
                .ComBairro(pessoa.dados.contato.endereco.bairro.ToStringEmptyWhenNull())
                .ComPaisResidencia(pessoa.dados.contato.endereco.PaisResidencia_id.ToStringEmptyWhenNull())
                .ComCidade(pessoa.dados.contato.endereco.cidade.id.ToStringEmptyWhenNull())
                .ComEstado(pessoa.dados.contato.endereco.cidade.estado.uf.ToStringEmptyWhenNull());
        }

        /// <summary>
        /// Local codes 0–2 map to named values, and any other code, such as 7, gives "OUTRO".
        /// </summary>
        private string ObterGenero(int idGenero)
        {
            switch (idGenero)
            {
                case 0: return "NAOINFORMADO";
                case 1: return "HOMEM";
                case 2: return "MULHER";
                default: return "OUTRO";
            }
        }

        /// <summary>
        /// Codes 0–5 map to named values, and any other code gives "OUTRO".
        /// </summary>
        private string ObterRaca(int idRaca)
        {
            switch (idRaca)
            {
                case 0: return "NAOINFORMAR";
                case 1: return "AMARELA";
                case 2: return "BRANCA";
                case 3: return "INDIGENA";
                case 4: return "PARDA";
                case 5: return "PRETA";
                default: return "OUTRO";
            }
        }

        /// <summary>
        /// Unknown codes fall back to the same value as code 0.
        /// </summary>
        private string ObterDeficiencia(int idDeficiencia)
        {
            switch (idDeficiencia)
            {
                case 0: return "NAOINFORMAR";
                case 1: return "SIM";
                case 2: return "NAO";
                default: return "NAOINFORMAR";
            }
        }

        /// <summary>
        /// Unknown codes fall back to "FISICA", the same as code 0.
        /// </summary>
        private string ObterTipoDeficiencia(int idTipoDeficiencia)
        {
            switch (idTipoDeficiencia)
            {
                case 0: return "FISICA";
                case 1: return "AUDITIVA_SURDEZ";
                case 2: return "VISUAL";
                case 3: return "INTELECTUAL";
                case 4: return "MULTIPLA";
                default: return "FISICA";
            }
        }

        /// <summary>
        /// When DataInicial is before the local current time, the guest is sent as
        /// "CHECKIN_REALIZADO" with the expected check-in in round-trip format plus the travel
        /// reason and transport; otherwise "PRECHECKIN_PENDENTE" with those left blank.
        /// ComResponsavel is called twice: the bool marks this guest as responsible, and the string
        /// gives the responsible id for non-adults and an empty value for adults.
        /// </summary>
        private AdicionarPessoaReserva MontarAdicionarPessoaReserva(string idReserva, string idPessoa, Hospedagem hospedagem, ClienteComanda hospede, HospedagemFNRH registroHospedagem)
        {
            DateTime agora = DateTime.Now;

            return AdicionarPessoaReserva
                .Criar()
                .ComIdReserva(idReserva)
                .ComPessoaId(idPessoa)
                .ComResponsavel(hospede.Adulto && registroHospedagem.IdResponsavel.IsNullOrEmpty())
                .ComSituacao(registroHospedagem.DataInicial < agora ? "CHECKIN_REALIZADO" : "PRECHECKIN_PENDENTE")
                .ComPrevisaoCheckin(registroHospedagem.DataInicial < agora ? registroHospedagem.DataInicial.ToString("o") : "")
                .ComPrevisaoCheckout("")
                .ComMotivoViagem(registroHospedagem.DataInicial < agora ? hospedagem.MotivoViagem.DescricaoFNRH : "")
                .ComMeioTransporte(registroHospedagem.DataInicial < agora ? hospedagem.MeioTransporte.DescricaoFNRH : "")
                .ComResponsavel(hospede.Adulto ? "" : registroHospedagem.IdResponsavel.ToStringEmptyWhenNull());
        }

        /// <summary>
        /// Fetches the remote reservation by id; callers read its situacao_reserva_label.
        /// </summary>
        private async Task<ReservaResponse> ObterHospedem(string idReserva)
        {
            var getReserva = ObterReserva
                .Criar()
                .ComIdReserva(idReserva);

            var reservaResponse = await _api.GetAsync<ReservaResponse>(getReserva);

            return reservaResponse;
        }

        /// <summary>
        /// True when either value is null, empty or only whitespace.
        /// </summary>
        private bool PessoaInvalida(string nacionalidade, string genero)
        {
            return new[] { nacionalidade, genero }.Any(string.IsNullOrWhiteSpace);
        }

        private void NotificarErro(string identificador, string numeroReserva, string erro, string idEmpresa)
        {
            // The record reference is used as the identifier, and the notification opens the
            // "GestaoSincronizacaoHospedagemFNRHFichaView" form for the company.
            var notificacaoMensagem = new NotificacaoMensagem(identificador, "Pendências FNRH", $"Hospedagem com pendência: {numeroReserva}", erro, DateTime.Now, idEmpresa, TipoMensagemNotificacao.AlterarFormulario, "", "", "GestaoSincronizacaoHospedagemFNRHFichaView", "", false);
            _eventPublisher.Publish(new MensagemRequest(notificacaoMensagem));
        }

        /// <summary>
        /// The flags are set before the event so that the woken loop exits instead of starting
        /// another pass. The thread then gets up to three seconds to finish before Abort. The
        /// issuer cache is emptied so the next Start reloads it.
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
            catch (Exception)
            {
            }
        }
    }
}
