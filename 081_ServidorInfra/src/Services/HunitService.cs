/*
 * Keeps room availability on the Hunit portal in line with local stays and brings new portal
 * reservations into the system, from a background thread that Start launches and Stop ends. The
 * loop walks the active issuers, which are loaded once into a static list. For each issuer it
 * builds an API client from that company's Hunit settings and pushes its pending availability
 * updates in batches of 100, with one request per update and one entry per day. It then fetches
 * the pending reservations, confirms each one with a new local sequence number, stores it and
 * publishes a notification. The flags _parar and _sincronizando and the static ManualResetEvent
 * coordinate the loop with Stop, and Stop relies on the event that Start creates.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Reservation;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.ReservationConfirme;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Update;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dominio = MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;

namespace Servidor.Infra.Services
{
    /// <summary>
    /// Builds its own dependencies through IInstanciaService, so it can be created without
    /// constructor injection of the repositories.
    /// </summary>
    public class HunitService : IHunitService
    {
        #region Controles
        /// <summary>
        /// Dedicated low-priority thread that runs ThreadSincronizarAsync. Stop joins and aborts
        /// it.
        /// </summary>
        private Thread _thread;
        /// <summary>
        /// Static, so every instance shares the event that wakes the one-minute pause early. Start
        /// replaces it with a new unsignalled event each time.
        /// </summary>
        private static ManualResetEvent _mre;
        /// <summary>
        /// Checked at the top of each loop pass. Once Stop sets it, the loop exits the next time it
        /// reaches that check.
        /// </summary>
        private bool _parar;
        /// <summary>
        /// Marks a pass as running. The loop's finally resets it, and that includes the path where
        /// the pass only paused and hit continue.
        /// </summary>
        private bool _sincronizando;
        #endregion

        private readonly IEventPublisher _eventPublisher;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<ObjetoHunit> _objetoHunitRepositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoHunit> _objetoHunitRepositoryWrite;
        private readonly IRepositoryRead<AgrupamentoQuarto> _agrupamentoRepositoryRead;
        private readonly IRepositoryRead<Hospedagem> _hospedagemRepositoryRead;
        private readonly IRepositoryWrite<ReservaHunit> _reservaHunitRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        /// <summary>
        /// Static cache of active issuers that all instances share. CarregarEmpresas fills it only
        /// while it is empty, and Stop clears it so the next Start reloads it.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes = new List<Emitente>();

        public HunitService(IInstanciaService instanciaService)
        {
            // The Hunit log is initialised before any repository is resolved, so later failures
            // can be logged.
            ApiHunitLog.Init();

            _eventPublisher = instanciaService.RetornarInstancia<IEventPublisher>();
            _agrupamentoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<AgrupamentoQuarto>>();
            _hospedagemRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Hospedagem>>();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IPessoaRepositoryRead>();
            _configuracaoRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoRepositoryRead>();
            _configuracaoServidorRepositoryRead = instanciaService.RetornarInstancia<IConfiguracaoServidorRepositoryRead>();
            _objetoHunitRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ObjetoHunit>>();
            _objetoHunitRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ObjetoHunit>>();
            _reservaHunitRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<ReservaHunit>>();
            _sequenciaMovimentacaoRepositoryWrite = instanciaService.RetornarInstancia<ISequenciaMovimentacaoRepositoryWrite>();
        }

        /// <summary>
        /// Loads the issuers first, so the thread's first pass already has companies to walk. Any
        /// exception is swallowed, which means a failed Start leaves no thread running and gives no
        /// signal to the caller.
        /// </summary>
        public void Start()
        {
            try
            {
                CarregarEmpresas();

                _thread = new Thread(ThreadSincronizarAsync)
                {
                    Priority = ThreadPriority.Lowest
                };
                _parar = false;
                // A new unsignalled event makes each one-minute wait run its full length until
                // Stop calls Set.
                _mre = new ManualResetEvent(false);
                _thread.Start();
            }
            catch (Exception)
            {
            }
        }

        #region Métodos privados
        /// <summary>
        /// Queries issuers only when the cache is empty. Restarting without a Stop keeps the
        /// issuers loaded the first time.
        /// </summary>
        private void CarregarEmpresas()
        {
            if (_emitentes.Any())
                return;

            // The person query is limited to active issuers and then narrowed to the Emitente
            // type. A null result becomes an empty list, so the loop simply does nothing.
            _emitentes = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmitente(PessoaSpecifications.Ativo())).OfType<Emitente>().ToListEmptyWhenNull();
        }

        /// <summary>
        /// Main loop: check stop, run one pass over all issuers in sequence, then wait up to a
        /// minute or until Stop signals.
        /// </summary>
        private async void ThreadSincronizarAsync()
        {
            while (true)
            {
                try
                {
                    if (_parar)
                        break;

                    // Guards against overlapping passes. If a pass is still marked as running, the
                    // loop waits and tries again instead of starting a second one.
                    if (_sincronizando)
                    {
                        Pausa();

                        continue;
                    }

                    _sincronizando = true;

                    // Issuers are synchronised one after another. SincronizarAsync catches its own
                    // errors, so one failing issuer does not stop the others.
                    foreach (var emitente in _emitentes)
                        await SincronizarAsync(emitente);
                }
                catch (Exception ex)
                {
                    // An exception that reaches this handler ends the loop for good. Nothing
                    // restarts it until Stop and Start are called again.
                    ApiZenrizoContabil.ZenrizoContabilLog.CriarLog(ex.Message, true);

                    break;
                }
                finally
                {
                    _sincronizando = false;
                }

                // Runs after every completed pass, so passes start at least a minute apart unless
                // Stop signals the event.
                Pausa();
            }
        }

        private static void Pausa()
        {
            // Returns either when the timeout expires or as soon as the event is set. The return
            // value is ignored, so both cases simply resume the loop.
            _mre.WaitOne(TimeSpan.FromMinutes(1));
        }

        /// <summary>
        /// One issuer's cycle: push pending availability, then pull reservations. Every error is
        /// logged here and not rethrown.
        /// </summary>
        private async Task SincronizarAsync(Emitente emitente)
        {
            try
            {
                var api = CriarApi(emitente.Id.ToString());

                // With no usable Hunit credentials the issuer is skipped completely, including the
                // reservation fetch.
                if (api.IsNull())
                    return;

                // Reads only this company's Hunit objects that are not yet synchronised. Only the
                // availability-update subtype is sent further down.
                var atualizacoes = _objetoHunitRepositoryRead.Find(ObjetoHunitSpecifications.PorEmpresa(ObjetoHunitSpecifications.PorNaoSincronizado(), emitente.Id)).ToListEmptyWhenNull();

                if (atualizacoes.Any())
                {
                    ApiHunitLog.CriarLog("--- Chegou no sincronizar automático ---");

                    await SincronizarDisponibilidadeTarifasAsync(api, emitente.Id.ToString(), atualizacoes.OfType<AtualizacaoDisponibilidadeHunit>());

                    ApiHunitLog.CriarLog("--- Sincronização finalizada ---");
                }
                    
                // Reservations are fetched on every pass, whether or not there were availability
                // updates to send.
                await ObterReservasPendentesHunitAsync(emitente.Id.ToString());
            }
            catch (Exception ex)
            {
                ApiHunitLog.CriarLog($"SincronizarAsync: {ex.Message}", true);
            }
        }

        /// <summary>
        /// Asks the portal for pending reservations, confirms and stores them, and only then
        /// notifies. A failure in confirmation is rethrown, so no notifications are published for
        /// that fetch.
        /// </summary>
        public async Task ObterReservasPendentesHunitAsync(string idEmpresa)
        {
            try
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                // This path does not check for a null client. Inside the loop it is only reached
                // after SincronizarAsync has checked it.
                var api = CriarApi(idEmpresa);

                // The request uses the deciphered password. CriarApi only checks that the stored
                // value is non-empty.
                var request = new ReservationRq
                {
                    HotelId = configuracao.Geral.CodigoHotelHunit.Valor,
                    Password = configuracao.Geral.SenhaHunit.ValorDescifrado,
                    UserName = configuracao.Geral.LoginHunit.Valor
                };

                var result = await api.PostAsync<ReservationRq, ReservationRs>(request);

                await ConfirmarRecebimentoReserva(result.Reservation, idEmpresa);

                Notificar(result.Reservation, idEmpresa);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Rethrows after printing, so SincronizarAsync's handler logs the failure for the
                // issuer.
                throw;
            }
        }

        /// <summary>
        /// Publishes one system notification per reservation. The portal locator serves as the
        /// message identifier and the reservation's creation time as its timestamp.
        /// </summary>
        private void Notificar(IEnumerable<Reservation> reservas, string idEmpresa)
        {
            foreach (var reserva in reservas)
            {
                var notificacaoMensagem = new NotificacaoMensagem(
                    reserva.LocatorId,
                    "Portal HUNIT",
                    "Nova reserva recebida",
                    "Identificação da reserva:  " + reserva.LocatorId,
                    reserva.CreateDateTime,
                    idEmpresa,
                    TipoMensagemNotificacao.Sistema,
                    string.Empty);

                _eventPublisher.Publish(new MensagemRequest(notificacaoMensagem));
            }
        }

        /// <summary>
        /// For each reservation: map the portal data to domain objects, draw the next hospitality
        /// sequence number, send a confirmation carrying that number, then save the mapped
        /// reservation. The save happens only after the confirmation post completes.
        /// </summary>
        public async Task ConfirmarRecebimentoReserva(IEnumerable<Reservation> reservas, string idEmpresa)
        {
            // Configuration is read once for all reservations in the batch, and its credentials go
            // into every confirmation.
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            foreach (var reserva in reservas)
            {
                try
                {
                    // Rebuilt per reservation, so each confirmation request carries exactly one
                    // entry.
                    var confirmations = new List<Confirmation>();

                    var rooms = new List<Dominio.Room>();

                    // The portal groups rooms inside nested collections. SelectMany flattens them,
                    // and the mapped rooms are later wrapped back into a single Rooms group.
                    foreach (var room in reserva.Rooms.SelectMany(x => x.Room))
                    {
                        var ageChildrens = new List<Dominio.AgeChildren>();

                        foreach (var ageChild in room.AgeChildren)
                        {
                            var ageChildren = Dominio.AgeChildren.Criar()
                                .ComAgeChild(ageChild.AgeChild);
                            ageChildrens.Add(ageChildren);
                        }

                        var adds = new List<Dominio.Addon>();

                        // Addons and daily rates follow the same pattern: the nested portal groups
                        // are flattened here and rewrapped as one group on the domain room.
                        foreach (var addon in room.Addons.SelectMany(x => x.Addon))
                        {
                            var add = Dominio.Addon.Criar()
                                .ComTotalValue(addon.TotalValue)
                                .ComName(addon.Name);
                            adds.Add(add);
                        }

                        var dailyRates = new List<Dominio.DailyRate>();

                        foreach (var dailyRate in room.DailyRates.SelectMany(x => x.DailyRate))
                        {
                            var taa = Dominio.DailyRate.Criar()
                                .ComTotalValue(dailyRate.TotalValue)
                                .ComDate(dailyRate.Date)
                                .ComMealPlane(dailyRate.MealPlan);
                            dailyRates.Add(taa);
                        }

                        // The room-level guest is mapped separately from the reservation-level
                        // guest further down. Each text field uses ToStringOrEmpty.
                        var guest = Dominio.Guest.Criar()
                            .ComDocumentType(room.Guest.DocumentType.ToStringOrEmpty())
                            .ComEmail(room.Guest.Email.ToStringOrEmpty())
                            .ComFirstName(room.Guest.FirstName.ToStringOrEmpty())
                            .ComLastName(room.Guest.LastName.ToStringOrEmpty())
                            .ComPhone(room.Guest.Phone.ToStringOrEmpty())
                            .ComDocumentNumber(room.Guest.DocumentNumber.ToStringOrEmpty());

                        var roomHunit = Dominio.Room.Criar()
                            .ComIdHunit(room.Id)
                            .ComRoomLocatorId(room.RoomLocatorId.ToStringOrEmpty())
                            .ComRoomTypeId(room.RoomTypeId.ToStringOrEmpty())
                            .ComStatus(room.Status.ToStringOrEmpty())
                            .ComArrivalDate(room.ArrivalDate.ToStringOrEmpty())
                            .ComDepartureDate(room.DepartureDate.ToStringOrEmpty())
                            .ComAdults(room.Adults)
                            .ComChildren(room.Children)
                            .ComAgeChildren(ageChildrens)
                            .ComTotalValue(room.TotalValue.ToStringOrEmpty())
                            .ComRemark(room.Remark.ToStringOrEmpty())
                            .ComAddons(new List<Dominio.Addons>
                            {
                                Dominio.Addons.Criar()
                                    .ComAddon(adds)
                            })
                            .ComDailyRates(new List<Dominio.DailyRates>
                            {
                                Dominio.DailyRates.Criar()
                                    .ComDailyRate(dailyRates)
                            })
                            .ComMealPlan(room.MealPlan)
                            .ComGuest(guest);
                        rooms.Add(roomHunit);
                    }

                    // Main guest of the whole reservation, kept apart from the per-room guests.
                    var guestHunit = Dominio.Guest.Criar()
                        .ComDocumentType(reserva.Guest.DocumentType.ToStringOrEmpty())
                        .ComEmail(reserva.Guest.Email.ToStringOrEmpty())
                        .ComFirstName(reserva.Guest.FirstName.ToStringOrEmpty())
                        .ComLastName(reserva.Guest.LastName.ToStringOrEmpty())
                        .ComPhone(reserva.Guest.Phone.ToStringOrEmpty())
                        .ComDocumentNumber(reserva.Guest.DocumentNumber.ToStringOrEmpty());

                    var payments = new List<Dominio.Payment>();
                    foreach (var payment in reserva.Payment)
                    {
                        var pay = Dominio.Payment.Criar()
                            .ComCardNumber(payment.CardNumber.ToStringOrEmpty())
                            .ComCardType(payment.CardType.ToStringOrEmpty())
                            .ComExpireDate(payment.ExpireDate)
                            .ComInstallmentValue(payment.InstallmentValue.ToStringOrEmpty())
                            .ComNumberOfInstallments(payment.NumberOfInstallments)
                            .ComPrePaymentCharged(payment.PrePaymentCharged)
                            .ComPrePaymentValue(payment.PrePaymentValue.ToStringOrEmpty())
                            .ComSeriesCode(payment.SeriesCode.ToStringOrEmpty())
                            .ComAuthorizationCode(payment.AuthorizationCode.ToStringOrEmpty())
                            .ComCardHolderName(payment.CardHolderName.ToStringOrEmpty());
                        payments.Add(pay);
                    }

                    // Draws the next number from the sequence that the configuration references.
                    // The same number is stored on the reservation and sent to the portal as the
                    // PMS identifier, which links the two records.
                    var sequencia = _sequenciaMovimentacaoRepositoryWrite.Proximo(configuracao.Geral.SequenciaHospedagem.ReferenciaObjectId).ToInt();

                    var reservaHunit = Dominio.ReservaHunit.Criar()
                        .ComHotelId(reserva.HotelId.ToStringEmptyWhenNull())
                        .ComId(reserva.Id.ToStringEmptyWhenNull())
                        .ComPortalId(reserva.PortalId.ToStringEmptyWhenNull())
                        .ComStatus(reserva.Status.ToStringEmptyWhenNull())
                        .ComCreateDateTime(reserva.CreateDateTime)
                        .ComCancellationDateTime(reserva.CancellationDateTime)
                        .ComPaymentType(reserva.PaymentType)
                        .ComRemark(reserva.Remark.ToStringOrEmpty())
                        .ComCurrencyCode(reserva.CurrencyCode.ToStringEmptyWhenNull())
                        .ComLocatorId(reserva.LocatorId.ToStringOrEmpty())
                        .ComTotalValue(reserva.TotalValue.ToStringEmptyWhenNull())
                        .ComStatus(reserva.Status.ToStringOrEmpty())
                        .ComRooms(new List<Dominio.Rooms>
                        {
                            Dominio.Rooms.Criar()
                                .ComRoom(rooms)
                        })
                        .ComGuest(guestHunit)
                        .ComPayment(payments)
                        .ComSequenciaNumeracao(sequencia)
                        .ComCollectType(reserva.CollectType.ToStringOrEmpty());

                    // The portal's locator is paired with the local sequence number so that the
                    // portal can match its reservation to the PMS one.
                    confirmations.Add(new Confirmation
                    {
                        ReservationId = reserva.LocatorId,
                        PmsReservationIdentifier = sequencia
                    });

                    var request = new ReservationConfirmeRq
                    {
                        HotelId = configuracao.Geral.CodigoHotelHunit.Valor,
                        Password = configuracao.Geral.SenhaHunit.ValorDescifrado,
                        UserName = configuracao.Geral.LoginHunit.Valor,
                        Confirmations = new List<Confirmations>
                        {
                            new Confirmations
                            {
                                Confirmation = confirmations
                            }
                        }
                    };

                    // A client is created for each reservation. The proxy comes from the company's
                    // server configuration.
                    var api = CriarApi(idEmpresa);

                    await api.PostAsync<ReservationConfirmeRq, ReservationConfirmeRs>(request);

                    // The reservation is stored only after the portal has accepted the
                    // confirmation post without throwing.
                    _reservaHunitRepositoryWrite.Add(reservaHunit);
                }

                catch (Exception e)
                {
                    Console.WriteLine(e);
                    // Rethrowing leaves the foreach, so the reservations after a failing one are
                    // not processed in this call.
                    throw;
                }

            }
        }

        /// <summary>
        /// Returns null when the hotel code, password or login is empty. Callers treat null as
        /// "Hunit not configured for this company".
        /// </summary>
        private ApiHunitService CriarApi(string idEmpresa)
        {
            var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

            if (string.IsNullOrEmpty(configuracao.Geral.CodigoHotelHunit.Valor))
                return null;

            if (string.IsNullOrEmpty(configuracao.Geral.SenhaHunit.Valor))
                return null;

            if (string.IsNullOrEmpty(configuracao.Geral.LoginHunit.Valor))
                return null;

            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);

            // A missing server configuration or general section passes a null proxy instead of
            // failing.
            return new ApiHunitService(configuracaoServidor?.Geral?.ObterProxy());
        }

        /// <summary>
        /// Sends availability in pages of 100 updates. For example, 250 pending updates give pages
        /// of 100, 100 and 50, and page 3 is empty, which ends the loop.
        /// </summary>
        private async Task SincronizarDisponibilidadeTarifasAsync(ApiHunitService api, string idEmpresa, IEnumerable<AtualizacaoDisponibilidadeHunit> atualizacoes)
        {
            try
            {
                if (!atualizacoes.Any())
                    return;

                var pagina = 0;

                while (true)
                {
                    // Each page is a lazy query over the filtered sequence, enumerated again by
                    // Any, both loops and Update. Because the source is a list, the same objects
                    // come back each time.
                    var sincronizar = atualizacoes.Skip(pagina * 100).Take(100);
                    if (!sincronizar.Any())
                        break;

                    // Each update becomes its own portal request covering its date range and room
                    // grouping.
                    foreach (var item in sincronizar)
                        await ObterDisponibilidadesAtualizadasAsync(api, idEmpresa, item.DataInicial, item.DataFinal, item.AgrupamentoReferencia);

                    // Items are marked synchronised only after the whole page was posted.
                    // ObterDisponibilidadesAtualizadasAsync logs and swallows its own errors, so a
                    // page is marked even if one of its posts failed.
                    foreach (var item in sincronizar)
                        item.SetarSincronizado();

                    // Saves the whole page at once, so the next pass's query no longer returns
                    // these items.
                    _objetoHunitRepositoryWrite.Update(sincronizar);

                    pagina++;
                }
            }
            catch (Exception ex)
            {
                ApiHunitLog.CriarLog($"SincronizarDisponibilidadeTarifas: {ex.Message}", true);

                // Rethrown to SincronizarAsync, which logs it again. Any page not yet saved stays
                // pending for the next pass.
                throw;
            }
        }

        /// <summary>
        /// Computes, day by day, how many rooms of one grouping are free and their minimum stay,
        /// then posts all days in one update request.
        /// </summary>
        private async Task ObterDisponibilidadesAtualizadasAsync(ApiHunitService api, string idEmpresa, DateTime dataInicial, DateTime dataFinal, string agrupamentoReferencia)
        {
            try
            {
                var configuracao = _configuracaoRepositoryRead.Get(idEmpresa);

                // Loads the company's active stays in the date range once, then filters them in
                // memory for each day.
                var hospedagens = await _hospedagemRepositoryRead.FindAsync(HospedagemSpecifications.PorData(HospedagemSpecifications.PorStatusEmAtividade(EntityEmpresaSpecification<Hospedagem>.AtivoPorEmpresa(idEmpresa)), dataInicial, dataFinal));
                // The grouping is located from the stored reference string, which is parsed into
                // an object id.
                var agrupamento = _agrupamentoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(agrupamentoReferencia));
                // The end is moved one day forward before the helper counts days from the start
                // date. That count sets how many daily entries the loop builds.
                var quantosDias = HelperDate.QuantosDiasEntreDatas(dataFinal.AddDays(1), dataInicial);
                var updateList = new List<Updates>();

                for (var i = 0; i < quantosDias; i++)
                {
                    // The extra second pushes the instant just past midnight. For a start at
                    // midnight on the 10th, a stay whose start date is the 10th satisfies 10th
                    // 00:00:01 > 10th 00:00 and so counts as occupying that day.
                    var dataAtual = dataInicial.AddDays(i).AddSeconds(1);
                    //Lista de quartos usadas na data que está percorrendo o for
                    var hospedagensUsadasNaData = hospedagens.Where(x => dataAtual > x.DataInicialOuPrevisao.Date && dataAtual < HelperDate.ToFinalDia(x.DataFinalOuPrevisao));
                    // Free rooms are the grouping's rooms minus those used by stays on that day.
                    // For example, 5 rooms with 2 occupied gives an availability of 3.
                    var quantidadeAutilizar = agrupamento.Quartos.Except(hospedagensUsadasNaData.Select(x => x.Quarto)).Count();

                    // Finds the price period whose validity dates include the day, if there is
                    // one. It only supplies the minimum stay when the grouping sets none.
                    var precoDia = agrupamento.PeriodoPrecoQuartos.FirstOrDefault(p => dataAtual.Date >= p.DataVigenciaInicial.Date && dataAtual.Date <= p.DataVigenciaFinal.Date);
                    var update = new List<Update>
                    {
                    new Update
                    {
                        // From and To are the same day, so each update covers one day. The weekday
                        // flags come from the grouping.
                        DateRange = new DateRange
                        {
                        From = HelperDate.ParaDataString(dataAtual),
                        To = HelperDate.ParaDataString(dataAtual),
                        Sun = agrupamento.Domingo,
                        Mon = agrupamento.Segunda,
                        Tue = agrupamento.Terca,
                        Wed = agrupamento.Quarta,
                        Thu = agrupamento.Quinta,
                        Fri = agrupamento.Sexta,
                        Sat = agrupamento.Sabado
                        },
                        RoomTypeId = agrupamento.CodigoQuartoPortalHunit,
                        Availability = quantidadeAutilizar,
                        MinStay = agrupamento.EstadiaMinima > 0 ? agrupamento.EstadiaMinima : precoDia?.EstadiaMinima ?? 0,
                    }
                    };
                    // Every day gets its own Updates wrapper holding a single Update.
                    var updates = new Updates { Update = update };
                    updateList.Add(updates);
                }

                var request = new UpdateRq
                {
                    HotelId = configuracao.Geral.CodigoHotelHunit.Valor,
                    Password = configuracao.Geral.SenhaHunit.ValorDescifrado,
                    UserName = configuracao.Geral.LoginHunit.Valor,
                    Updates = updateList
                };

                await api.PostAsync<UpdateRq, UpdateRs>(request);
            }
            catch (Exception ex)
            {
                // Logged and swallowed, so the caller goes on with the next item and still marks
                // the page as synchronised.
                ApiHunitLog.CriarLog($"ObterDisponibilidadesQuartos: {ex.Message}", true);
            }
        }
        #endregion

        /// <summary>
        /// Sets the flags and signals the event so that a thread waiting in Pausa wakes at once and
        /// sees _parar. Errors are swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                _sincronizando = false;
                _parar = true;
                _mre.Set();
                // Waits up to 3 seconds for the thread to finish before aborting it.
                _thread?.Join(3000);
                _thread?.Abort();

                // Clears the shared issuer cache so that the next Start queries the issuers again.
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
