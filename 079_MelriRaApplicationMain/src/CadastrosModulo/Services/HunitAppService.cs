/*
 * Connects local room groupings, stays and guest records with the external Hunit API. Each
 * outbound call reads the hotel code, login and deciphered password from the user's configuration,
 * builds a request object and posts it through a new ApiHunitService created by CriarApi.
 * EnviarQuartosAsync sends per-day availability and optional rates for each room grouping. The two
 * ConfirmarModificacao overloads either post a confirmation back to Hunit or apply a reservation
 * to local stays. When a reservation room has no matching stay, control passes to
 * GerarHospedagemHunit, which resolves or creates the guest through ObterPessoa, writes new stays
 * and then inactivates the stored reservation. The class keeps no mutable state of its own;
 * everything it shares goes through the injected repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens;
using MelriRa.Application.Core.Projections.CadastrosProjection.Hunit;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Hunit;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Carteiras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.EnderecosEletronico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Telefones;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Package;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Portal;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Reservation;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.ReservationConfirme;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Room;
using MelriRa.Infrastructure.Crosscutting.Service.ApiHunit.Classes.Update;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Paises;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// The service holds no data between calls, so any method can be called in any order. The one
    /// ordering rule is inside the reservation flow, where stays are written before the
    /// ReservaHunit record is inactivated.
    /// </summary>
    public class HunitAppService : IHunitAppService
    {
        #region Propriedades

        /// <summary>
        /// Read and write access are split into separate repositories. Person and stay records are
        /// read through one and saved through the other, and reservations follow the same pattern.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IHospedagemRepositoryRead _hospedagemRepositoryRead;
        private readonly IRepositoryBaseWrite<Hospedagem> _hospedagemRepositoryWrite;
        private readonly IRepositoryRead<AgrupamentoQuarto> _agrupamentoQuartoRepositoryRead;
        private readonly IRepositoryRead<ReservaHunit> _reservaHunitRepositoryRead;
        private readonly IRepositoryWrite<ReservaHunit> _reservaHunitRepositoryWrite;

        #endregion

        #region Construtor

        public HunitAppService(
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IPessoaRepositoryWrite pessoaRepositoryWrite,
            IHospedagemRepositoryRead hospedagemRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryBaseWrite<Hospedagem> hospedagemRepositoryWrite,
            IRepositoryRead<AgrupamentoQuarto> agrupamentoQuartoRepositoryRead,
            IRepositoryRead<ReservaHunit> reservaHunitRepositoryRead,
            IRepositoryWrite<ReservaHunit> reservaHunitRepositoryWrite)
        {
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _hospedagemRepositoryRead = hospedagemRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _hospedagemRepositoryWrite = hospedagemRepositoryWrite;
            _agrupamentoQuartoRepositoryRead = agrupamentoQuartoRepositoryRead;
            _reservaHunitRepositoryRead = reservaHunitRepositoryRead;
            _reservaHunitRepositoryWrite = reservaHunitRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// Every call builds a fresh client from the proxy returned by GetProxyMatriz, and no
        /// instance is cached. A loop that posts several requests therefore creates one client per
        /// request.
        /// </summary>
        public ApiHunitService CriarApi(IUsuarioIdentity usuarioIdentity)
        {
            return new ApiHunitService(_configuracaoServidorRepositoryRead.GetProxyMatriz());
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Fetches the room and rate data that Hunit holds for the configured hotel. The response
        /// is returned unchanged, and this method saves nothing locally.
        /// </summary>
        public async Task<RoomRateRs> ObterQuartosSincronizadosHunit(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var service = CriarApi(usuarioIdentity);

            // The same three credential values are used by every request in this class. They are
            // read from the configuration of the calling user's company.
            var roomRateRq = new RoomRateRq
            {
                HotelId = configuracao.Geral.CodigoHotelHunit.Valor,
                Password = configuracao.Geral.SenhaHunit.ValorDescifrado,
                UserName = configuracao.Geral.LoginHunit.Valor
            };

            var portal = await service.PostAsync<RoomRateRq, RoomRateRs>(roomRateRq);

            return portal;
        }


        /// <summary>
        /// Queries Hunit for its integrated portals using the configured credentials. The response
        /// is returned without any local processing.
        /// </summary>
        public async Task<PortalRs> ObterPortaisIntegradosHunit(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var service = CriarApi(usuarioIdentity);

            var portalRq = new PortalRq
            {
                HotelId = configuracao.Geral.CodigoHotelHunit.Valor,
                Password = configuracao.Geral.SenhaHunit.ValorDescifrado,
                UserName = configuracao.Geral.LoginHunit.Valor
            };

            var portal = await service.PostAsync<PortalRq, PortalRs>(portalRq);

            return portal;
        }

        /// <summary>
        /// Queries Hunit with a package request and returns the response unchanged.
        /// </summary>
        public async Task<PackageRs> ObterPendenciasAtualizacaoHunit(IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var service = CriarApi(usuarioIdentity);

            var portalRq = new PackageRq
            {
                HotelId = configuracao.Geral.CodigoHotelHunit.Valor,
                Password = configuracao.Geral.SenhaHunit.ValorDescifrado,
                UserName = configuracao.Geral.LoginHunit.Valor
            };

            var portal = await service.PostAsync<PackageRq, PackageRs>(portalRq);

            return portal;
        }

        /// <summary>
        /// Availability is computed per grouping and per day. Active stays of the user's company
        /// within the period are loaded once and reused for every grouping and every day. The
        /// result collects one or more messages per grouping, and an empty list of references gives
        /// an empty result.
        /// </summary>
        public async Task<IEnumerable<string>> EnviarQuartosAsync(IEnumerable<string> agrupamentosReferencia, EnviarQuartosHunitPeriodoDto enviarQuartosHunitPeriodo, bool sincronizarTarifas, IUsuarioIdentity usuarioIdentity)
        {
            ApiHunitLog.CriarLog("Chegou no EnviarQuartosAsync - Manual", false);
            var result = new List<string>();
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            var hospedagens = await _hospedagemRepositoryRead.FindAsync(HospedagemSpecifications.PorData(
                                                                                                HospedagemSpecifications.PorStatusEmAtividade(
                                                                                                    EntityEmpresaSpecification<Hospedagem>
                                                                                                        .AtivoPorEmpresa(usuarioIdentity.IdEmpresa)),
                                                                                                enviarQuartosHunitPeriodo.DataInicial,
                                                                                                enviarQuartosHunitPeriodo.DataFinal));

            // Groupings are selected by the ids parsed from the reference strings. A reference
            // that matches no grouping is simply absent from the loop.
            var agrupamentos = _agrupamentoQuartoRepositoryRead.GetIn(x => x.Id, agrupamentosReferencia.Select(x => HelperObjectId.TryParseReferencia(x)));
            foreach (var agrupamento in agrupamentos)
            {
                // The day count is taken up to DataFinal plus one day. If the helper returns the
                // plain day difference, a period from day 1 to day 3 gives 3, and the loop sends
                // days 1, 2 and 3.
                var numeroDias = HelperDate.QuantosDiasEntreDatas(enviarQuartosHunitPeriodo.DataFinal.AddDays(1), enviarQuartosHunitPeriodo.DataInicial);
                // Update blocks are collected for the whole period and posted in a single request
                // per grouping.
                var updates = new List<Updates>();
                for (var i = 0; i < numeroDias; i++)
                {
                    // When DataInicial is at midnight, the extra second makes dataAtual strictly
                    // later than a stay's start date. A stay that begins on that day is then
                    // counted as occupying it.
                    var dataAtual = enviarQuartosHunitPeriodo.DataInicial.AddDays(i).AddSeconds(1);
                    // The count is the number of grouping rooms that no overlapping stay holds, so
                    // it is the number of free rooms, and it is sent as Availability. For example,
                    // rooms 101, 102 and 103 with one stay in 102 give 2.
                    var qtdeHospedada = agrupamento.Quartos.Except(HelperIEnumerable.ToListEmptyWhenNull(hospedagens.Where(x => dataAtual > x.DataInicialOuPrevisao.Date && dataAtual < x.DataFinalOuPrevisao)).Select(x => x.Quarto)).Count();

                    // The price period is chosen by comparing dates only. If periods overlap, the
                    // first one that matches wins. With no match, no rates are sent and MinStay
                    // cannot fall back to a period value.
                    var quarto = agrupamento.PeriodoPrecoQuartos.FirstOrDefault(p => dataAtual.Date >= p.DataVigenciaInicial.Date && dataAtual.Date <= p.DataVigenciaFinal.Date);

                    var listaRates = new List<Rate>();

                    // Rates are built only when tariff sync is requested and a price period
                    // exists. If sync is on but no period matches, an empty Rate list is sent. If
                    // sync is off, RatesByOccupancy is null.
                    if (sincronizarTarifas && quarto != null)
                    {
                        foreach (var precoQtdeHospede in quarto.PrecoPorQuantidadeHospede)
                        {
                            // A missing entry defaults to an occupancy of 1 and a rate of "0". Any
                            // comma in the formatted value becomes a dot, so "150,50" is sent as
                            // "150.50".
                            var rate = new Rate
                            {
                                occupancy = precoQtdeHospede?.QuantidadeHospede ?? 1,
                                rate = precoQtdeHospede?.Preco != null ? HelperDecimal.FormatarCampoValor(precoQtdeHospede.Preco, 2).Replace(",", ".") : "0"
                            };
                            listaRates.Add(rate);
                        }
                    }

                    // Each day is sent as its own one-day range, with From and To set to the same
                    // date. The weekday flags are copied from the grouping as they are.
                    var update = new Update
                    {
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
                        RoomTypeId = HelperObject.ToStringOrEmpty(agrupamento.CodigoQuartoPortalHunit),
                        Availability = qtdeHospedada,
                        StopSell = enviarQuartosHunitPeriodo.PararVendas,
                        RatesByOccupancy = sincronizarTarifas ? new RatesByOccupancy { Rate = listaRates } : null,
                        MinStay = agrupamento.EstadiaMinima > 0 ? agrupamento.EstadiaMinima : (quarto != null ? quarto.EstadiaMinima : 0)
                    };
                    // Each day gets its own Updates wrapper holding exactly one Update.
                    updates.Add(new Updates
                    {
                        Update = new List<Update> { update }
                    });
                }
                // One request is posted per grouping, carrying all of that grouping's days.
                var updateRq = new UpdateRq
                {
                    HotelId = configuracao.Geral.CodigoHotelHunit.Valor,
                    Password = configuracao.Geral.SenhaHunit.ValorDescifrado,
                    UserName = configuracao.Geral.LoginHunit.Valor,
                    Updates = updates
                };

                var resultado = await CriarApi(usuarioIdentity).PostAsync<UpdateRq, UpdateRs>(updateRq);
                // Each Hunit error becomes one prefixed message. If there are no errors, a single
                // success message is added, so every grouping adds at least one entry.
                result.AddRange(resultado.Erros.Any() ? resultado.Erros.Select(x => string.Format("Envio de disponibilidade: {0}", x.Error)) : new List<string> { "Envio de disponibilidade: Concluído com sucesso!" });
            }
            return result;
        }

        /// <summary>
        /// Lists active stored Hunit reservations, filtered by the text part of the search
        /// information and paged by Pagina and Tamanho. Only the page's Lista is projected and
        /// returned.
        /// </summary>
        public async Task<IEnumerable<ReservaHunitDto>> ObterReservasPendentesHunit(IUsuarioIdentity usuarioIdentity, PesquisaDto pesquisa)
        {
            var reservas = await _reservaHunitRepositoryRead.Find(EntitySpecification<ReservaHunit>.Ativo(),
                                                                  pesquisa.Informacao.To<TextoNumericoDto>().Texto,
                                                                  pesquisa.Pagina, (int)pesquisa.Tamanho);
            return ReservaHunitProjection.ProjectedAsCollectionDto(reservas.Lista);
        }

        /// <summary>
        /// Tells Hunit that a reservation, identified by its LocatorId, is now tied to the local
        /// stay sequence number. The confirmation response is discarded.
        /// </summary>
        public async Task ConfirmarModificacao(IUsuarioIdentity usuarioIdentity, Reservation reservation, int sequenciaNumeracaoHospedagem)
        {
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

            var confirmation = new List<Confirmation>
            {
                new Confirmation
                {
                    ReservationId = reservation.LocatorId,
                    PmsReservationIdentifier = sequenciaNumeracaoHospedagem
                }
            };

            var reservationConfirmeRq = new ReservationConfirmeRq
            {
                HotelId = configuracao.Geral.CodigoHotelHunit.Valor,
                Password = configuracao.Geral.SenhaHunit.ValorDescifrado,
                UserName = configuracao.Geral.LoginHunit.Valor,
                Confirmations = new List<Confirmations>
                {
                    new Confirmations
                    {
                        Confirmation = confirmation
                    }
                }
            };

            await CriarApi(usuarioIdentity).PostAsync<ReservationConfirmeRq, ReservationConfirmeRs>(reservationConfirmeRq);
        }

        /// <summary>
        /// Inactivates every stored record with the given reservation id. Each update runs on its
        /// own task and is awaited before the next record, so the updates happen one at a time.
        /// </summary>
        public async Task InativarReserva(string idReserva)
        {
            var modificadasList = _reservaHunitRepositoryRead.GetByFields(x => x.IdReserva.Equals(idReserva));

            foreach (var modificada in modificadasList)
            {
                modificada.Inativar();
                await Task.Factory.StartNew(() =>
                {
                    _reservaHunitRepositoryWrite.Update(modificada);
                });
            }
        }

        /// <summary>
        /// Applies a reservation to local stays, room by room. Rooms from all room groups are
        /// flattened, and each one is matched to a saved stay by its RoomLocatorId.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> ConfirmarModificacao(ReservaHunitDto reservation, IUsuarioIdentity usuarioIdentity)
        {
            var hospedagensAlteradas = new List<HospedagemDto>();

            foreach (var modificada in reservation.Rooms.SelectMany(x => x.Room))
            {
                var hospedagemSalva = _hospedagemRepositoryRead.GetOneBy(x => x.IdQuartoHunit, modificada.RoomLocatorId);

                if (HelperObject.IsNull(hospedagemSalva))
                {
                    // GerarHospedagemHunit builds stays for every room in the reservation, not
                    // just this one. It uses the two dates passed here only for their hour and
                    // minute, as the check-in and check-out times.
                    var hospedagemGerada = await GerarHospedagemHunit(reservation, modificada.ArrivalDate.TryToDateTime(), modificada.DepartureDate.TryToDateTime(), usuarioIdentity);

                    hospedagensAlteradas.AddRange(hospedagemGerada);
                }
                else
                {
                    // The previous status is captured before any change so that the history entry
                    // can record the transition.
                    var situacaoAnterior = hospedagemSalva.SituacaoQuarto;
                    hospedagemSalva.DataInicialHospedagem = modificada.ArrivalDate.TryToDateTime();
                    hospedagemSalva.DataFinalHospedagem = modificada.DepartureDate.TryToDateTime();
                    hospedagemSalva.Observacao = $"{reservation.Remark} | {modificada.Remark}";
                    hospedagemSalva.IdReservaHunit = reservation.Id;
                    hospedagemSalva.IdQuartoHunit = modificada.RoomLocatorId;
                    hospedagemSalva.Adultos = modificada.Adults;
                    hospedagemSalva.Criancas = modificada.Children;
                    // The stay becomes Cancelado only when the room status is exactly "cancel".
                    // Any other status leaves the current situation as it is.
                    hospedagemSalva.SituacaoQuarto = modificada.Status.Equals("cancel") ? SituacoesQuartos.ObterPorCodigo((int)SituacoesQuarto.Cancelado) : hospedagemSalva.SituacaoQuarto;
                    var historicos = new List<HistoricoHospedagem>();
                    var novosHistoricos = new List<HistoricoHospedagem>
                    {
                        FluentFactory<HistoricoHospedagemFactory>.Init()
                            .SetarNovaHospedagem(true)
                            .SetarDataAlteração(DateTime.Now)
                            .SetarUsuario(usuarioIdentity.NomeUsuario)
                            .SetarTitulo("Reserva modificada portal HUNIT")
                            .SetarSituacaoAntiga(situacaoAnterior.Descricao)
                            .SetarUsuarioFaraLimpezaManutencao(string.Empty)
                            .SetarObservacao(string.Empty)
                            .SetarIsCheckOut(false)
                            .SetarStatusNovo(hospedagemSalva.SituacaoQuarto)
                            .Criar()
                    };

                    // Existing history entries are kept and the new one is added after them. The
                    // combined list then replaces the stay's collection.
                    historicos.AddRange(hospedagemSalva.Historicos);
                    historicos.AddRange(novosHistoricos);

                    hospedagemSalva.Historicos = historicos;

                    await _hospedagemRepositoryWrite.UpdateAsync(hospedagemSalva);
                    hospedagensAlteradas.Add(HospedagemProjection.ProjectedAsDto(hospedagemSalva));
                    // The stored reservation is inactivated inside the loop, after the updated
                    // stay has been written.
                    var reservaInativar = _reservaHunitRepositoryRead.GetById(HelperObjectId.TryParseReferencia(reservation.Id));
                    reservaInativar.Inativar();
                    _reservaHunitRepositoryWrite.Update(reservaInativar);
                }
            }
            return hospedagensAlteradas;
        }

        /// <summary>
        /// Creates one stay per reservation room. Guest resolution happens before the loop, and the
        /// check for a free room happens after it. The saved reservation is inactivated only after
        /// all stays are added.
        /// </summary>
        public async Task<IEnumerable<HospedagemDto>> GerarHospedagemHunit(ReservaHunitDto reserva, DateTime horaCheckIn, DateTime horaCheckOut, IUsuarioIdentity usuarioIdentity)
        {
            var reservaSalva = _reservaHunitRepositoryRead.GetById(HelperObjectId.TryParseReferencia(reserva.Id));
            var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);
            // Groupings are matched through their Hunit room type code. The method fails
            // immediately if none of the reservation's room types is known.
            var agrupamentos = _agrupamentoQuartoRepositoryRead.GetIn(x => x.CodigoQuartoPortalHunit, reserva.Rooms.SelectMany(x => x.Room).Select(y => y.RoomTypeId));

            if (HelperObject.IsNull(agrupamentos) || !agrupamentos.Any())
                throw new Exception("Agrupamento de quarto não encontrado.");

            var listaHospedagensGeradas = new List<Hospedagem>();

            // A single "Incluído" history list with status AguardandoCheckIn is built once. It is
            // handed to the factory for every room.
            var historicos = new List<HistoricoHospedagem>
            {
                FluentFactory<HistoricoHospedagemFactory>.Init()
                    .SetarNovaHospedagem(true)
                    .SetarDataAlteração(DateTime.Now)
                    .SetarUsuario(usuarioIdentity.NomeUsuario)
                    .SetarTitulo("Incluído")
                    .SetarSituacaoAntiga(string.Empty)
                    .SetarUsuarioFaraLimpezaManutencao(string.Empty)
                    .SetarObservacao(string.Empty)
                    .SetarIsCheckOut(false)
                    .SetarStatusNovo(SituacoesQuartos.ObterPorCodigo((int)SituacoesQuarto.AguardandoCheckIn))
                    .Criar()
            };

            // The guest is resolved once per reservation. Depending on the document and email,
            // this may add or update a person record before any stay is saved.
            var pessoa = ObterPessoa(reserva, usuarioIdentity.IdEmpresa);

            foreach (var reservaRoom in reserva.Rooms.SelectMany(x => x.Room))
            {
                // Only non-empty main and WhatsApp numbers from the person's carteira are carried
                // over to the stay's guest.
                var telefones = new List<string>();

                if (pessoa.Carteira?.TelefonePrincipal?.Numero != null && pessoa.Carteira?.TelefonePrincipal?.Numero.IsNullOrEmpty() == false)
                    telefones.Add(pessoa.Carteira?.TelefonePrincipal?.Numero);
                if (pessoa.Carteira?.TelefoneWhatsApp?.Numero != null && pessoa.Carteira?.TelefoneWhatsApp?.Numero.IsNullOrEmpty() == false)
                    telefones.Add(pessoa.Carteira?.TelefoneWhatsApp?.Numero);

                var listaClienteComanda = new List<ClienteComanda>();
                // For a Consumidor, the stay guest is built from the reservation's guest data
                // rather than the stored person. It gets the document, a CPF or Estrangeira type,
                // the name, and a nationality matched by exact country name, which is null when
                // the country is blank or not found.
                if (pessoa.Is<Consumidor>())
                {
                    IReadOnlyCollection<Pais> listaPaises = new PaisValueObjectRepository().Dados;
                    
                    var cliente = FluentFactory<ClienteComandaFactory>.Init()
                        .SetarPessoaReferencia(string.Empty)
                        .SetarPessoaDocumento(reserva.Guest.DocumentNumber.ToStringEmptyWhenNull())
                        .SetarTipoPessoa(reserva.Guest.DocumentType.ToStringEmptyWhenNull().Equals("CPF") ? "CPF" : "Estrangeira")
                        .SetarNacionalidade(reserva.Guest.Country.IsNullOrEmpty() ? null : listaPaises.FirstOrDefault(pais => pais.Nome.Equals(reserva.Guest.Country)))
                        .SetarPessoaNome($"{reserva.Guest.FirstName} {reserva.Guest.LastName}")
                        .SetarIsAdulto(true)
                        .SetarTelefone(telefones).Criar();
                    
                    listaClienteComanda.Add(cliente);
                }
                else
                {
                    // Any other person is linked to the stay by id, together with the CPF or CNPJ
                    // and the name stored on the record.
                    var cliente = FluentFactory<ClienteComandaFactory>.Init()
                        .SetarPessoaReferencia(pessoa.Id.ToString())
                        .SetarPessoaDocumento(pessoa.CpfCnpj.ToStringOrEmpty())
                        .SetarPessoaNome(pessoa.Nome)
                        .SetarIsAdulto(true)
                        .SetarTelefone(telefones).Criar();
                    listaClienteComanda.Add(cliente);
                }

                var horaPrevisaoCheckIn = reservaRoom.ArrivalDate.TryToDateTime();
                // The date comes from the room's arrival and the time from horaCheckIn, with
                // seconds set to zero. For example, arrival on day D with horaCheckIn at 14:30
                // gives D at 14:30:00.
                var previsaoCheckIn = new DateTime(horaPrevisaoCheckIn.Year, horaPrevisaoCheckIn.Month, horaPrevisaoCheckIn.Day, horaCheckIn.Hour, horaCheckIn.Minute, 0);

                var horaPrevisaoCheckOut = reservaRoom.DepartureDate.TryToDateTime();
                var previsaoCheckOut = new DateTime(horaPrevisaoCheckOut.Year, horaPrevisaoCheckOut.Month, horaPrevisaoCheckOut.Day, horaCheckOut.Hour, horaCheckOut.Minute, 0);

                // Active stays matching the predicted period are loaded for each room. This lets
                // the room choice skip rooms that are already taken.
                var hospedagensAtivas = _hospedagemRepositoryRead.Find(HospedagemSpecifications.PorData(HospedagemSpecifications.PorStatusEmAtividade(EntitySpecification<Hospedagem>.Ativo()),
                                                                                                         previsaoCheckIn,
                                                                                                         previsaoCheckOut));
                // The first room in the grouping that is neither held by those stays nor already
                // assigned earlier in this loop is used. If no room is free, FirstOrDefault yields
                // the default value, which the check after the loop detects.
                var quarto = agrupamentos.FirstOrDefault(x => x.CodigoQuartoPortalHunit.Equals(reservaRoom.RoomTypeId)).Quartos
                                                                    .Except(hospedagensAtivas.Select(x => x.Quarto))
                                                                    .Except(listaHospedagensGeradas.Select(x => x.Quarto))
                                                                    .FirstOrDefault();

                // Meals are always enabled and the guest count is adults plus children. The
                // prepayment is the sum of all payment values, with null counted as 0, divided by
                // the number of room groups. For example, payments of 300 and 100 over 2 groups
                // give 200 per stay.
                var hospedagem = new HospedagemFactory()
                    .SetarPrevisaoCheckIn(previsaoCheckIn)
                    .SetarPrevisaoCheckOut(previsaoCheckOut)
                    .SetarObservacao($"{reserva.Remark} | {reservaRoom.Remark}")
                    .SetarQuarto(quarto)
                    .SetarUsuario(usuarioIdentity.NomeUsuario)
                    .AdicionarHistoricos(historicos)
                    .SetarServicoReferencia(((Selecao)configuracao.Geral.ServicoPadraoHospedagem).Referencia)
                    .SetarHospedes(listaClienteComanda)
                    .SetarIdReservaHunit(reserva.IdReserva)
                    .SetarIdQuartoHunit(reservaRoom.RoomLocatorId)
                    .SetarCafe(true)
                    .SetarAlmoco(true)
                    .SetarJanta(true)
                    .SetarQuantidadeHospedes(reservaRoom.Adults + reservaRoom.Children)
                    .SetarEmpresaReferencia(usuarioIdentity.IdEmpresa)
                    .SetarPlacaVeiculo(string.Empty)
                    .SetarAdultos(reservaRoom.Adults)
                    .SetarCriancas(reservaRoom.Children)
                    .SetarMotivoManutencao(string.Empty)
                    .SetarAgrupamentoReferencia(agrupamentos.FirstOrDefault(x => x.CodigoQuartoPortalHunit.Equals(reservaRoom.RoomTypeId)).Id.ToStringEmptyWhenDefault())
                    .SetarTotalPrePagamento(reserva.Payment.Sum(x => x.PrePaymentValue == null ? 0 : HelperString.FormatarParaDecimal(x.PrePaymentValue, 2)) / reserva.Rooms.Count())
                    .SetarValorDiaria(PreencherPrecos(reservaRoom.ArrivalDate.TryToDateTime(), reservaRoom.DepartureDate.TryToDateTime(), HelperString.FormatarParaDecimal(reservaRoom.TotalValue, 2)))
                    .SetarStatusHospedagem(SituacoesQuartos.ObterPorCodigo((int)SituacoesQuarto.AguardandoCheckIn))
                    .Criar();

                // Every stay created from the same reservation receives the reservation's single
                // sequence number.
                hospedagem.SetarNumero(reserva.SequenciaNumeracao);
                hospedagem.Adicionar();
                listaHospedagensGeradas.Add(hospedagem);
            }

            // A room value of 0 means no free room was found. The exception is thrown before any
            // stay is written, but after ObterPessoa may already have saved the guest.
            if (listaHospedagensGeradas.Select(x => x.Quarto).Contains(0))
                throw new Exception("Não possuímos todos os quartos livres necessários para efetuar essa reserva. Verifique!");

            // All stays are added in one call, and only then is the stored reservation
            // inactivated.
            await _hospedagemRepositoryWrite.AddAsync(listaHospedagensGeradas);
            reservaSalva.Inativar();
            _reservaHunitRepositoryWrite.Update(reservaSalva);

            return await Task.Factory.StartNew(() => HospedagemProjection.ProjectedAsCollectionDto(listaHospedagensGeradas));                
        }

        /// <summary>
        /// Splits a total evenly into one price entry per day, starting at the first date. If the
        /// helper counts 3 days for a total of 300, the result is 100 for each of three days. A
        /// count of 0 gives one entry holding the full value.
        /// </summary>
        private IEnumerable<PeriodoPrecoHospedagem> PreencherPrecos(DateTime inicial, DateTime final, decimal valor)
        {
            var quantidadeDias = HelperDate.QuantosDiasEntreDatas(final, inicial);
            var valorPorDia = valor / (quantidadeDias.Equals(0) ? 1 : quantidadeDias);

            var qtde = quantidadeDias.Equals(0) ? 1 : quantidadeDias;

            var periodos = new List<PeriodoPrecoHospedagem>();
            for (var i = 0; i < qtde; i++)
            {
                var data = inicial.AddDays(i);
                var periodo = FluentFactory<PeriodoPrecoHospedagemFactory>.Init()
                                                                          .SetarData(data)
                                                                          .SetarValor(valorPorDia)
                                                                          .Criar();
                periodos.Add(periodo);
            }
            return periodos;
        }

        /// <summary>
        /// Finds or creates the guest. Without a document, it returns the first Consumidor and
        /// saves nothing. Otherwise it looks the guest up by document type, then by email. A new
        /// person built from the reservation is added when nothing is found. When a person is
        /// found, only its carteira is updated from that new person.
        /// </summary>
        private Pessoa ObterPessoa(ReservaHunitDto reservation, string idEmpresa)
        {
            Pessoa pessoa = null;

            var docType = reservation.Guest.DocumentType ?? string.Empty;
            var docNumber = reservation.Guest.DocumentNumber ?? string.Empty;
            var email = reservation.Guest.Email ?? string.Empty;

            //se não tem documento, retornar o primeire cliente consumidor
            if (docType.IsNullOrEmpty() || docNumber.IsNullOrEmpty())
            {
                return _pessoaRepositoryRead.FindOne(PessoaSpecifications.Consumidor());
            }

            // Only the exact strings "CPF", "CNPJ" and "Passport" trigger a document lookup. Any
            // other type goes straight to the email fallback.
            if (docType.Equals("CPF"))
            { //Retornar a pessoa com o documente ou nulo
                pessoa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorCpf(docNumber));
            }
            else if (docType.Equals("CNPJ"))
            {
                pessoa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorCnpj(docNumber));
            }
            else if (docType.Equals("Passport"))
            {
                pessoa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorIdEstrangeiro(docNumber));
            }
            if (pessoa.IsNull() && !email.IsNullOrEmpty())
                pessoa = _pessoaRepositoryRead.FindOne(PessoaSpecifications.PorEmail(email));

            // The fresh person is built in every case. It becomes the new record when nothing is
            // found, and otherwise it only supplies the carteira data.
            var pessoas = ObterPessoaAtualizada(reservation, idEmpresa);

            if (pessoa.IsNull())
            {
                _pessoaRepositoryWrite.Add(pessoas);
                return pessoas;
            }
            pessoa.Carteira.AtualizarCarteira(pessoas.Carteira);
            _pessoaRepositoryWrite.Update(pessoa);
            return pessoa;
        }

        /// <summary>
        /// Builds an unsaved person from the reservation guest, with the fixed classification 6.
        /// The fantasy name is set only for CNPJ, and the observation references the reservation's
        /// LocatorId.
        /// </summary>
        private Pessoa ObterPessoaAtualizada(ReservaHunitDto reservation, string idEmpresa)
        {
            var docType = reservation.Guest.DocumentType;
            var docNumber = reservation.Guest.DocumentNumber;

            var pessoaFactory =
                FluentFactory<PessoaFactory>.Init()
                                            .SetarClassificacao(6)
                                            .SetarNome(string.Format("{0} {1}", reservation.Guest.FirstName, reservation.Guest.LastName))
                                            .SetarNomeFantasia(docType.IsNotNull() && docType.Equals("CNPJ")
                                                                ? string.Format("{0} {1}", reservation.Guest.FirstName, reservation.Guest.LastName)
                                                                : null)
                                            .SetarObservacao(string.Format("Cadastro realizado através da reserva {0}", reservation.LocatorId));
            SetarDocumento(docType, docNumber, pessoaFactory);

            // The email is set whenever it is not null, so an empty string still produces an Email
            // object.
            var carteiraFactory = FluentFactory<CarteiraFactory>.Init()
                                                                .SetarEmailPrincipal(reservation.Guest.Email.IsNotNull()
                                                                                     ? FluentFactory<EnderecoEletronicoFactory>.Init().SetarEndereco(reservation.Guest.Email).Criar<Email>()
                                                                                     : null);
            // The address is copied from the company's own person record, which is found by
            // parsing idEmpresa.
            carteiraFactory.SetarEnderecoPrincipal(_pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa)).Carteira.EnderecoPrincipal);
            SetarTelefone(reservation, carteiraFactory);

            // An empty client profile is attached so that the new person is registered as a
            // client.
            pessoaFactory.SetarCarteira(carteiraFactory.Criar()).SetarCliente(FluentFactory<ClienteFactory>.Init().Criar());
            return pessoaFactory.Criar();
        }

        /// <summary>
        /// Sets the main phone as a TelefoneFixo, or null when the guest phone is null or empty.
        /// </summary>
        private void SetarTelefone(ReservaHunitDto reserva, CarteiraFactory carteiraFactory)
        {
            string telefone = reserva.Guest.Phone;
            carteiraFactory.SetarTelefonePrincipal(telefone.IsNull() || string.IsNullOrEmpty(reserva.Guest.Phone) ? null : FluentFactory<TelefoneFactory>.Init().SetarNumero(telefone).Criar<TelefoneFixo>());
        }

        /// <summary>
        /// At most one document field receives the number and the others are set to null, so an
        /// unknown type sets none of them. This method is reached only after ObterPessoa has
        /// returned early for an empty document type, so docType is not null here.
        /// </summary>
        private void SetarDocumento(string docType, string docNumber, PessoaFactory pessoaFactory)
        {
            pessoaFactory.SetarCNPJ(docType.Equals("CNPJ") ? docNumber : null)
                         .SetarIdEstrangeiro(docType.Equals("Passport") ? docNumber : null)
                         .SetarCPF(docType.Equals("CPF") ? docNumber : null);
        }

        #endregion
    }
}
