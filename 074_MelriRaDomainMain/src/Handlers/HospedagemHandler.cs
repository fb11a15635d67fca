/*
 * Reacts to two lodging events by creating or updating synchronization records in two separate
 * stores, one of ObjetoFNRH and one of ObjetoHunit, each tied to the lodging and its company. Each
 * Handle starts a new background thread and returns at once. Inside that thread the FNRH record is
 * handled first. The company configuration is then read, and the Hunit part runs only when its
 * login, password and hotel code are all non-empty. The two private builders turn a Hospedagem
 * into fresh records, and separate events run on separate threads with no ordering between them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FNRH;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hunit;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Hospedagens;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Handles both the persisted and the effective lodging events. Instances hold only repository
    /// references, so one handler can serve many events, each on its own thread.
    /// </summary>
    [DoNotVirtualize]
    public class HospedagemHandler : IDomainEventHandler<PersistiuHospedagemEvent>,
        IDomainEventHandler<EfetivouHospedagemEvent>
    {
        /// <summary>
        /// Read and write sides of the Hunit record store. Writes go through a cast to
        /// IRepositoryBaseWrite, so the injected instance must also implement that interface;
        /// otherwise the cast throws inside the thread and the exception is caught there.
        /// </summary>
        private readonly IRepositoryRead<ObjetoHunit> repositoryRead;
        private readonly IRepositoryWrite<ObjetoHunit> repositoryWrite;
        /// <summary>
        /// FNRH store pair, used in the same way and with the same cast requirement.
        /// </summary>
        private readonly IRepositoryRead<ObjetoFNRH> repositoryFNRHRead;
        private readonly IRepositoryWrite<ObjetoFNRH> repositoryFNRHWrite;
        /// <summary>
        /// Source of the per-company Configuracao whose Geral section gates the Hunit part of both
        /// handlers.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead configuracaoRepositoryRead;

        /// <summary>
        /// Stores the dependencies as given, with no null checks. A null repository only shows up
        /// later as an exception inside a handler thread, where it is caught.
        /// </summary>
        public HospedagemHandler(IRepositoryRead<ObjetoHunit> repositoryRead
            , IRepositoryWrite<ObjetoHunit> repositoryWrite
            , IRepositoryRead<ObjetoFNRH> repositoryFNRHRead
            , IRepositoryWrite<ObjetoFNRH> repositoryFNRHWrite
            , IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            this.repositoryRead = repositoryRead;
            this.repositoryWrite = repositoryWrite;
            this.repositoryFNRHRead = repositoryFNRHRead;
            this.repositoryFNRHWrite = repositoryFNRHWrite;
            this.configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        /// <summary>
        /// Runs on a new thread so the caller does not wait for repository calls. The thread is
        /// started and not joined, so the method returns before any record is written.
        /// </summary>
        public void Handle(PersistiuHospedagemEvent domainEvent)
        {
            new Thread(() =>
            {
                // Any exception below is caught by the empty handler at the end, so nothing after
                // the throw runs and the caller is not told. This includes First() on an empty
                // Historicos list and a failed cast.
                try
                {
                    // Find may return several records for this lodging and company. LastOrDefault
                    // takes the last one in repository order, or null when there is none.
                    var objetoFNRH = repositoryFNRHRead.Find(ObjetoFNRHSpecifications.PorEmpresa(ObjetoFNRHSpecifications.PorAtualizacaoDisponibilidade(EntityBaseSpecification<ObjetoFNRH>.All(), domainEvent.Entity.Id),domainEvent.Entity.EmpresaReferencia)).LastOrDefault();

                    // The FNRH part is skipped when the first history entry's new situation code
                    // is 8. The Hunit part below still runs.
                    if (domainEvent.Entity.Historicos.First().SituacaoNova.Codigo != 8)
                    {
                        // When no record exists, a new one is built from the lodging and added.
                        if (HelperObject.IsNull(objetoFNRH))
                        {
                            ((IRepositoryBaseWrite<ObjetoFNRH>) repositoryFNRHWrite).Add(BuscarObjetoSincronizacaoFNRH(domainEvent.Entity));
                        }
                        else
                        {
                            // A record of another ObjetoFNRH subtype is left untouched.
                            var hospedagemFNRH = objetoFNRH as HospedagemFNRH;
                            if (HelperObject.IsNotNull(hospedagemFNRH))
                            {
                                DateTime dataInicial;
                                // DateTime.MinValue marks an actual start that was never set. For
                                // example, an unset actual start with a forecast start at 14:00
                                // gives dataInicial at 14:00, while a set actual start always wins
                                // over the forecast.
                                if ((domainEvent.Entity.DataInicialHospedagem == DateTime.MinValue))
                                {
                                    dataInicial = (domainEvent.Entity.DataInicialOuPrevisao); 
                                }
                                else
                                {
                                    dataInicial = domainEvent.Entity.DataInicialHospedagem;
                                }
                                DateTime dataFinal;
                                if ((domainEvent.Entity.DataFinalHospedagem == DateTime.MinValue))
                                {
                                    dataFinal = (domainEvent.Entity.DataFinalOuPrevisao); 
                                }
                                else
                                {
                                    dataFinal = domainEvent.Entity.DataFinalHospedagem;
                                }

                                // The record is changed in place: new period, the flag asking for
                                // the period to be refreshed, and the current room situation code.
                                // It is then stored marked as not synchronized so it is sent
                                // again.
                                hospedagemFNRH.SetarDataInicialDataFinal(dataInicial, dataFinal);
                                hospedagemFNRH.SetarAtualizarPeriodoHospedagem();
                                hospedagemFNRH.SetarStatus(domainEvent.Entity.SituacaoQuarto.Codigo);
                                ((IRepositoryBaseWrite<ObjetoFNRH>) repositoryFNRHWrite).Update(hospedagemFNRH.SetarNaoSincronizado());

                                // When the lodging has moved to another grouping and the room
                                // situation code is not 5, an extra record for the new grouping is
                                // added alongside the updated one.
                                if (hospedagemFNRH.AgrupamentoReferencia != domainEvent.Entity.AgrupamentoReferencia &&
                                    domainEvent.Entity.SituacaoQuarto.Codigo != 5)
                                {
                                    ((IRepositoryBaseWrite<ObjetoFNRH>) repositoryFNRHWrite).Add(BuscarObjetoSincronizacaoFNRH(domainEvent.Entity));
                                }
                            }
                        }
                    }

                    // The configuration is fetched by the company reference as a string and cast
                    // to Configuracao. The Hunit part stops here when any of the three Hunit
                    // settings is empty.
                    var geral = ((Configuracao) configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString())).Geral; 
                    if (HelperIEnumerable.IsEmpty(geral.LoginHunit.Valor)) return;
                    if (HelperIEnumerable.IsEmpty(geral.SenhaHunit.Valor)) return;
                    if (HelperIEnumerable.IsEmpty(geral.CodigoHotelHunit.Valor)) return;

                    // Same last-of-many lookup as for FNRH, this time in the Hunit store.
                    var objetoHunit = repositoryRead.Find(ObjetoHunitSpecifications.PorEmpresa(ObjetoHunitSpecifications.PorAtualizacaoDisponibilidade(EntityBaseSpecification<ObjetoHunit>.All(), domainEvent.Entity.Id), domainEvent.Entity.EmpresaReferencia)).LastOrDefault();

                    // With no prior record, a new one is added and nothing else happens.
                    if (HelperObject.IsNull(objetoHunit))
                    {
                        ((IRepositoryBaseWrite<ObjetoHunit>) repositoryWrite).Add(BuscarObjetoSincronizacaoHunit(domainEvent.Entity));
                        return;
                    }

                    var atualizacaoDisponibilidadeHunit = objetoHunit as AtualizacaoDisponibilidadeHunit;

                    // A record of another ObjetoHunit type ends the handler without changes.
                    if (HelperObject.IsNull(atualizacaoDisponibilidadeHunit)) return;

                    // Stored and current forecast dates are compared after HelperDate.SemSegundos
                    // on both sides. When either date differs and the room situation code is not
                    // 5, the old record is closed and a new record with the new period is added
                    // instead of editing the old one. With code 5, a date change falls through to
                    // the path below.
                    if ((HelperDate.SemSegundos(atualizacaoDisponibilidadeHunit.DataInicial) != HelperDate.SemSegundos(domainEvent.Entity.DataInicialOuPrevisao) ||
                        HelperDate.SemSegundos(atualizacaoDisponibilidadeHunit.DataFinal) != HelperDate.SemSegundos(domainEvent.Entity.DataFinalOuPrevisao)) &&
                        domainEvent.Entity.SituacaoQuarto.Codigo != 5)
                    {
                        // The old record is flagged synchronized before its Update, so the stored
                        // copy no longer counts as pending once the replacement is added.
                        atualizacaoDisponibilidadeHunit.SetarSincronizado();
                        ((IRepositoryBaseWrite<ObjetoHunit>) repositoryWrite).Update(atualizacaoDisponibilidadeHunit);
                        ((IRepositoryBaseWrite<ObjetoHunit>) repositoryWrite).Add(BuscarObjetoSincronizacaoHunit(domainEvent.Entity));
                        return;
                    }

                    ((IRepositoryBaseWrite<ObjetoHunit>) repositoryWrite).Update(atualizacaoDisponibilidadeHunit.SetarNaoSincronizado());

                    // After the existing record is marked not synchronized, a grouping change
                    // again adds an extra record unless the code is 5.
                    if (atualizacaoDisponibilidadeHunit.AgrupamentoReferencia != domainEvent.Entity.AgrupamentoReferencia &&
                        domainEvent.Entity.SituacaoQuarto.Codigo != 5)
                    {
                        ((IRepositoryBaseWrite<ObjetoHunit>) repositoryWrite).Add(BuscarObjetoSincronizacaoHunit(domainEvent.Entity));
                    }
                }

                catch (Exception)
                {
                }
            }).Start();
        }

        /// <summary>
        /// Same threading and exception handling as the other Handle, but the lookups use FindOne
        /// rather than the last result of Find, and existing records only get their period
        /// replaced.
        /// </summary>
        public void Handle(EfetivouHospedagemEvent domainEvent)
        {
            new Thread(() =>
            {
                try
                {
                    var objetoFNRH = repositoryFNRHRead.FindOne(ObjetoFNRHSpecifications.PorEmpresa(ObjetoFNRHSpecifications.PorAtualizacaoDisponibilidade(EntityBaseSpecification<ObjetoFNRH>.All(), domainEvent.Entity.Id),domainEvent.Entity.EmpresaReferencia));

                    // Same code 8 check as in the persisted handler.
                    if (domainEvent.Entity.Historicos.First().SituacaoNova.Codigo != 8)
                    {
                        if (HelperObject.IsNull(objetoFNRH))
                        {
                            ((IRepositoryBaseWrite<ObjetoFNRH>) repositoryFNRHWrite).Add(BuscarObjetoSincronizacaoFNRH(domainEvent.Entity));
                        }
                        else
                        {
                            // The period is chosen with the same actual-or-forecast rule. Only
                            // SetarDataInicialDataFinal is applied here; no status or refresh flag
                            // is set.
                            var hospedagemFNRH = objetoFNRH as HospedagemFNRH;
                            if (HelperObject.IsNotNull(hospedagemFNRH))
                            {
                                DateTime dataInicial;
                                if ((domainEvent.Entity.DataInicialHospedagem == DateTime.MinValue))
                                {
                                    dataInicial = (domainEvent.Entity.DataInicialOuPrevisao); 
                                }
                                else
                                {
                                    dataInicial = domainEvent.Entity.DataInicialHospedagem;
                                }
                                DateTime dataFinal;
                                if ((domainEvent.Entity.DataFinalHospedagem == DateTime.MinValue))
                                {
                                    dataFinal = (domainEvent.Entity.DataFinalOuPrevisao); 
                                }
                                else
                                {
                                    dataFinal = domainEvent.Entity.DataFinalHospedagem;
                                }
                                hospedagemFNRH.SetarDataInicialDataFinal(dataInicial, dataFinal);
                            }
                        }
                    }

                    // Same configuration gate as in the persisted handler.
                    var geral = ((Configuracao) configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString())).Geral; 
                    if (HelperIEnumerable.IsEmpty(geral.LoginHunit.Valor)) return;
                    if (HelperIEnumerable.IsEmpty(geral.SenhaHunit.Valor)) return;
                    if (HelperIEnumerable.IsEmpty(geral.CodigoHotelHunit.Valor)) return;

                    var objetoHunit = repositoryRead.FindOne(ObjetoHunitSpecifications.PorEmpresa(ObjetoHunitSpecifications.PorAtualizacaoDisponibilidade(EntityBaseSpecification<ObjetoHunit>.All(), domainEvent.Entity.Id), domainEvent.Entity.EmpresaReferencia));

                    if (HelperObject.IsNull(objetoHunit))
                    {
                        ((IRepositoryBaseWrite<ObjetoHunit>) repositoryWrite).Add(BuscarObjetoSincronizacaoHunit(domainEvent.Entity));
                        return;
                    }

                    var atualizacaoDisponibilidadeHunit = objetoHunit as AtualizacaoDisponibilidadeHunit;

                    if (HelperObject.IsNull(atualizacaoDisponibilidadeHunit)) return;

                    // Unlike the persisted handler, the Hunit record always takes the current
                    // forecast dates and is marked not synchronized. There is no date comparison,
                    // grouping check or code 5 check.
                    atualizacaoDisponibilidadeHunit.SetarDataInicialDataFinal(domainEvent.Entity.DataInicialOuPrevisao, domainEvent.Entity.DataFinalOuPrevisao);
                    ((IRepositoryBaseWrite<ObjetoHunit>) repositoryWrite).Update(atualizacaoDisponibilidadeHunit.SetarNaoSincronizado());
                }
                catch (Exception)
                {
                }
            }).Start();
        }

        /// <summary>
        /// Builds a new Hunit record from the lodging id, forecast dates, company and grouping. The
        /// cast assumes Criar returns an AtualizacaoDisponibilidadeHunit; any other result throws
        /// InvalidCastException.
        /// </summary>
        private static AtualizacaoDisponibilidadeHunit BuscarObjetoSincronizacaoHunit(Hospedagem hospedagem)
        {
            var atualizacaoDisponibilidadeHunit = (AtualizacaoDisponibilidadeHunit) FluentFactory<ObjetoSincronizacaoHunitFactory>.Init().SetarHospedagemId(
                        hospedagem.Id)
                        .SetarDataInicial(hospedagem.DataInicialOuPrevisao).SetarDataFinal(hospedagem.DataFinalOuPrevisao)
                        .SetarEmpresaReferencia(hospedagem.EmpresaReferencia).SetarAgrupamentoReferencia(hospedagem.AgrupamentoReferencia)
                        .Criar();
            return atualizacaoDisponibilidadeHunit;
        }

        /// <summary>
        /// Builds a new FNRH record using actual dates with forecast fallback, as the handlers do.
        /// It also sets the room situation code, the lodging's sequence number, an empty guest id
        /// list and an empty error message.
        /// </summary>
        private static HospedagemFNRH BuscarObjetoSincronizacaoFNRH(Hospedagem hospedagem)
        {
            var atualizacaoDisponibilidadeFNRH =
                (HospedagemFNRH) FluentFactory<ObjetoSincronizacaoFNRHFactory>.Init().SetarHospedagemId(hospedagem.Id).SetarDataInicial(
                    hospedagem.DataInicialHospedagem == DateTime.MinValue ? hospedagem.DataInicialOuPrevisao : hospedagem.DataInicialHospedagem)
                    .SetarDataFinal(hospedagem.DataFinalHospedagem == DateTime.MinValue ? hospedagem.DataFinalOuPrevisao : hospedagem.DataFinalHospedagem)
                    .SetarEmpresaReferencia(hospedagem.EmpresaReferencia).SetarAgrupamentoReferencia(hospedagem.AgrupamentoReferencia)
                    .SetarStatus(hospedagem.SituacaoQuarto.Codigo).SetarNumero(hospedagem.NumeroSequenciaNumeracao)
                    .SetarListaHospedesIds(new List<string>()).SetarMensagemErro(string.Empty).Criar();
            return atualizacaoDisponibilidadeFNRH;
        }
    }
}
