/*
 * Handles three domain events about auxiliary sales documents. Each `Handle` starts a new thread
 * and returns at once. On add or update it creates or rewrites an appointment tied to a
 * service-order document, dated from the document's delivery forecast. On update it also voids
 * documents that were merged into the updated one, and on voiding it cancels linked receivable
 * installments and marks the appointment cancelled. Appointment work runs only when the company's
 * configuration flag is set. The handler keeps no state of its own beyond the injected
 * repositories, and each thread logs its own exceptions, so the event's caller never sees them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Agendamentos;
using MelriRa.Infrastructure.Crosscutting.Model.Movimentacoes.DocumentosAuxiliares;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Tag;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Nothing here orders the threads of separate events, so an add and an update for the same
    /// document can run at the same time.
    /// </summary>
    [DoNotVirtualize]
    public class DocumentoAuxiliarOrdemServicoHandler : 
        IDomainEventHandler<AdicionouDocumentoAuxiliarVendaEvent>,
        IDomainEventHandler<AtualizouDocumentoAuxiliarVendaEvent>,
        IDomainEventHandler<InutilizouDocumentoAuxiliarVendaEvent>
    {
        private readonly IRepositoryBaseWrite<Agendamento> _agendamentoRepositoryWrite;
        private readonly IRepositoryRead<Agendamento> _agendamentoRepositoryRead;
        /// <summary>
        /// Configuration is read again on every event, keyed by the document's company reference as
        /// a string, and `Saida.CriarAgendamentoParaPrevisaoEntregaDavOs` gates all appointment
        /// work.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRecebimentoRepositoryWrite _parcelaRecebimentoRepositoryWrite;

        /// <summary>
        /// The constructor checks no argument, so a missing repository only shows up later as an
        /// exception inside a worker thread, where it is logged.
        /// </summary>
        public DocumentoAuxiliarOrdemServicoHandler(IRepositoryBaseWrite<Agendamento> agendamentoRepositoryWrite, IRepositoryRead<Agendamento> agendamentoRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IUsuarioRepositoryRead usuarioRepositoryRead, IMovimentacaoRepositoryRead movimentacaoRepositoryRead, IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite, IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead, IParcelaRecebimentoRepositoryWrite parcelaRecebimentoRepositoryWrite)
        {
            _agendamentoRepositoryWrite = agendamentoRepositoryWrite;
            _agendamentoRepositoryRead = agendamentoRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _parcelaRecebimentoRepositoryWrite = parcelaRecebimentoRepositoryWrite;
        }

        /// <summary>
        /// Creates an appointment for a newly added document when the company flag is on; the `as`
        /// cast gives null for other document types, and `NovoAgendamentoComPrevisao` then returns
        /// without writing.
        /// </summary>
        public void Handle(AdicionouDocumentoAuxiliarVendaEvent domainEvent)
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    if (!_configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString()).Saida.CriarAgendamentoParaPrevisaoEntregaDavOs.Valor)
                        return;
                    NovoAgendamentoComPrevisao(domainEvent.Entity as DocumentoAuxiliarVendaOrdemServico);
                }
                catch (Exception ex)
                {
                    // The error is logged and not rethrown, since nothing would catch it on this
                    // thread.
                    LoggerFactory.CreateLog().LogError("DocumentoAuxiliarOrdemServicoHandler.Handle(AdicionouDocumentoAuxiliarVendaEvent)", ex);
                }
            });

            // A thread built this way is a foreground thread, so the process waits for it; the
            // event's caller does not.
            thread.Start();
        }

        public void Handle(AtualizouDocumentoAuxiliarVendaEvent domainEvent)
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    // The merges run before the appointment step, so an exception in any merge
                    // skips the appointment update for this event.
                    domainEvent.Entity.ToDo<DocumentoAuxiliarVendaOrdemServico>(MesclarMovimentacaoReferenciada);
                    domainEvent.Entity.ToDo<DocumentoAuxiliarVenda>(MesclarMovimentacaoReferenciadaDAV);
                    domainEvent.Entity.ToDo<Orcamento>(MesclarMovimentacaoReferenciadaOrcamento);

                    if (_configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString()).Saida.CriarAgendamentoParaPrevisaoEntregaDavOs.Valor)
                    {
                        // The appointment is found by the document id stored as its movement
                        // reference. If none exists, for example because the document was saved
                        // while the flag was off, a new one is created.
                        var agendamento = _agendamentoRepositoryRead.FindOne(AgendamentoSpecification.PorMovimentacaoReferencia(domainEvent.Entity.Id));
                        if (agendamento.IsNotNull())
                            AtualizarAgendamentoComPrevisao(agendamento, domainEvent.Entity as DocumentoAuxiliarVendaOrdemServico);
                        else
                            NovoAgendamentoComPrevisao(domainEvent.Entity as DocumentoAuxiliarVendaOrdemServico);
                    }
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("DocumentoAuxiliarOrdemServicoHandler.Handle(AtualizouDocumentoAuxiliarVendaEvent)", ex);
                }
            });

            thread.Start();
        }

        public void Handle(InutilizouDocumentoAuxiliarVendaEvent domainEvent)
        {
            var thread = new System.Threading.Thread(() =>
            {
                try
                {
                    // Only service-order documents are handled; any other voided document returns
                    // before the installment step.
                    var davOs = domainEvent.Entity as DocumentoAuxiliarVendaOrdemServico;
                    if(davOs.IsNull())
                        return;

                    // Only documents whose type code equals 1 go through installment cancellation.
                    if (davOs.TipoDavOs.Codigo.Equals(1))
                    {
                        // The marker text is matched case-sensitively anywhere in any history
                        // observation.
                        if (davOs.Historicos.Any(h => h.Observacao.Contains("Fatura gerada com sucesso")))
                        {
                            // Installments are linked through `MovimentacaoReferenciaFaturaFiscal`
                            // holding the document id as a string.
                            var parcelas = _parcelaRecebimentoRepositoryRead.GetIn(x => x.MovimentacaoReferenciaFaturaFiscal, new List<string>() { davOs.Id.ToStringEmptyWhenDefault() });

                            // Only pending or cash (`AVista`) installments are cancelled; any
                            // other installment is left as it is.
                            foreach (var parcela in parcelas.Where(p => p.Situacao.Is<MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes.Pendente>() || p.AVista))
                            {
                                // `Last` cannot fail here because `Any` above has already found at
                                // least one history entry.
                                parcela.Cancelar(davOs.Historicos.Last().NomeUsuario, null);
                                _parcelaRecebimentoRepositoryWrite.Update(parcela);
                            }
                        }
                    }


                    // The flag is checked only after the installments, so installment cancellation
                    // does not depend on it.
                    if (!_configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString()).Saida.CriarAgendamentoParaPrevisaoEntregaDavOs.Valor)
                        return;

                    // No appointment is created on voiding; if none exists,
                    // `AtualizarAgendamentoComPrevisao` returns on the null.
                    var agendamento = _agendamentoRepositoryRead.FindOne(AgendamentoSpecification.PorMovimentacaoReferencia(domainEvent.Entity.Id));
                    AtualizarAgendamentoComPrevisao(agendamento, davOs);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("DocumentoAuxiliarOrdemServicoHandler.Handle(InutilizouDocumentoAuxiliarVendaEvent)", ex);
                }
            });

            thread.Start();
        }

        /// <summary>
        /// Adds a 30-minute appointment starting at the forecast time. The owner is the user named
        /// in the document history, and the customer's main phone is used, or the WhatsApp phone
        /// when the main one is null. The appointment is linked by the document id, which is how
        /// the update and void paths find it later.
        /// </summary>
        private void NovoAgendamentoComPrevisao(DocumentoAuxiliarPrevisao davOs)
        {
            if (davOs.IsNull())
                return;

            // The user is looked up by the name recorded on the document's current history entry.
            var usuario = (UsuarioBase)_usuarioRepositoryRead.PorNome(davOs.Historico.NomeUsuario);
            var dataHoraAgora = DataHoraPrevisao(davOs);

            _agendamentoRepositoryWrite.Add(Agendamento.Criar()
                        .ComEmpresaReferencia(davOs.EmpresaReferencia.ToStringEmptyWhenDefault())
                        .ComUsuarioReferencia(usuario.Id.ToStringEmptyWhenDefault())
                        .ComUsuarioNome(usuario.Nome.ToStringEmptyWhenNull())
                        .ComDataHoraInicial(dataHoraAgora)
                        .ComDataHoraFinal(dataHoraAgora.AddMinutes(30))
                        .ComPessoaReferencia(davOs.Pessoa.PessoaReferencia.ToStringEmptyWhenDefault())
                        .ComPessoaNome(davOs.Pessoa.Nome)
                        .ComTelefone(davOs.Pessoa.TelefonePrincipal ?? davOs.Pessoa.TelefoneWhatsApp)
                        .ComAssunto(string.Format("Entrega DAV-OS número {0}", davOs.Numero))
                        .ComLabel((int)Rotulo.AtendimentoTecnico)
                        .ComStatus((int)Situacao.Agendado)
                        .ComCancelado(false)
                        .ComMovimentacaoReferencia(davOs.Id.ToStringEmptyWhenDefault()));
        }

        /// <summary>
        /// Rewrites the same fields as creation except subject and label, which keep their creation
        /// values. Status becomes `Cancelado`, with the cancelled flag set, when the history
        /// situation is `Inutilizado`; otherwise it goes back to `Agendado`, so a later update of a
        /// document that is not voided re-activates the appointment.
        /// </summary>
        private void AtualizarAgendamentoComPrevisao(Agendamento agendamento, DocumentoAuxiliarPrevisao davOs)
        {
            if (davOs.IsNull())
                return;

            if (agendamento.IsNull())
                return;

            var usuario = (UsuarioBase)_usuarioRepositoryRead.PorNome(davOs.Historico.NomeUsuario);
            var dataHoraAgora = DataHoraPrevisao(davOs);

            _agendamentoRepositoryWrite.Update(agendamento
                        .ComEmpresaReferencia(davOs.EmpresaReferencia.ToStringEmptyWhenDefault())
                        .ComUsuarioReferencia(usuario.Id.ToStringEmptyWhenDefault())
                        .ComUsuarioNome(usuario.Nome.ToStringEmptyWhenNull())
                        .ComDataHoraInicial(dataHoraAgora)
                        .ComDataHoraFinal(dataHoraAgora.AddMinutes(30))
                        .ComPessoaReferencia(davOs.Pessoa.PessoaReferencia.ToStringEmptyWhenDefault())
                        .ComPessoaNome(davOs.Pessoa.Nome)
                        .ComTelefone(davOs.Pessoa.TelefonePrincipal ?? davOs.Pessoa.TelefoneWhatsApp)
                        .ComStatus(davOs.Historico.SituacaoMovimentacao.Is<Inutilizado>() ? (int)Situacao.Cancelado : (int)Situacao.Agendado)
                        .ComCancelado(davOs.Historico.SituacaoMovimentacao.Is<Inutilizado>())
                        .ComMovimentacaoReferencia(davOs.Id.ToStringEmptyWhenDefault()));
        }

        /// <summary>
        /// Uses the forecast as it stands when it carries a time of day. When the forecast time is
        /// exactly midnight, it takes the forecast's day and adds the current clock time: with the
        /// clock at 14:05:09 the result is the forecast day at 14:05:09, while a forecast at 09:30
        /// is returned unchanged.
        /// </summary>
        private DateTime DataHoraPrevisao(DocumentoAuxiliarPrevisao davOs)
        {
            var dataAgora = davOs.DataHoraPrevisao.Date;
            var dataHoraAgora = new DateTime(dataAgora.Year, dataAgora.Month, dataAgora.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // Any non-zero time component, even a single tick, counts as an explicit forecast
            // time.
            if (davOs.DataHoraPrevisao.TimeOfDay.Ticks != 0)
                dataHoraAgora = davOs.DataHoraPrevisao;

            return dataHoraAgora;
        }

        /// <summary>
        /// Gathers the ids of referenced entries of the service-order reference type and loads
        /// those movements, keeping only service orders. It voids each one that is not already
        /// `Inutilizado`, with a history carrying the merging user, situation code 12 and the
        /// merging document's number, and then passes the sequence to `Update` in one call.
        /// </summary>
        private void MesclarMovimentacaoReferenciada(DocumentoAuxiliarVendaOrdemServico davOs)
        {
            // When there are no matching references, `GetIn` is called with an empty id list.
            var movimetacoesReferenciadasAgendadas = davOs.MovimentacoesReferenciadas.Where(x => x is DocumentoAuxiliarVendaOrdemServicoReferenciado).Select(x => x.MovimentacaoReferencia).ToListEmptyWhenNull();
            var movimentacoesReferenciadasVendas = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimetacoesReferenciadasAgendadas).OfType<DocumentoAuxiliarVendaOrdemServico>();
            foreach (var movimentacoesReferenciadasVenda in movimentacoesReferenciadasVendas)
            {
                if (movimentacoesReferenciadasVenda.Situacao.Is<Inutilizado>())
                    continue;

                movimentacoesReferenciadasVenda.Inutilizar(HistoricoFactory.Init()
                    .SetarNomeUsuario(davOs.Historico.NomeUsuario)
                    .SetarSituacaoMovimentacao(12)
                    .SetarObservacao(string.Format("Mesclado no DAV-OS número: {0}", davOs.Numero))
                    .Criar());
            }
            _movimentacaoRepositoryWrite.Update(movimentacoesReferenciadasVendas);
        }

        /// <summary>
        /// Same pattern as the service-order merge, applied to `DocumentoAuxiliarVendaReferenciado`
        /// entries and loaded movements of type `DocumentoAuxiliarVenda`.
        /// </summary>
        private void MesclarMovimentacaoReferenciadaDAV(DocumentoAuxiliarVenda dav)
        {
            var movimetacoesReferenciadasAgendadas = dav.MovimentacoesReferenciadas.Where(x => x is DocumentoAuxiliarVendaReferenciado).Select(x => x.MovimentacaoReferencia).ToListEmptyWhenNull();
            var movimentacoesReferenciadasDAVs = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimetacoesReferenciadasAgendadas).OfType<DocumentoAuxiliarVenda>();
            foreach (var movimentacoesReferenciadasDAV in movimentacoesReferenciadasDAVs)
            {
                if (movimentacoesReferenciadasDAV.Situacao.Is<Inutilizado>())
                    continue;

                movimentacoesReferenciadasDAV.Inutilizar(HistoricoFactory.Init()
                    .SetarNomeUsuario(dav.Historico.NomeUsuario)
                    .SetarSituacaoMovimentacao(12)
                    .SetarObservacao(string.Format("Mesclado no DAV número: {0}", dav.Numero))
                    .Criar());
            }
            _movimentacaoRepositoryWrite.Update(movimentacoesReferenciadasDAVs);
        }

        /// <summary>
        /// Same pattern for quotes: `OrcamentoReferenciado` entries select the ids, only
        /// `Orcamento` movements are voided, and the observation names the quote's number.
        /// </summary>
        private void MesclarMovimentacaoReferenciadaOrcamento(Orcamento orcamento)
        {
            var movimetacoesReferenciadasAgendadas = orcamento.MovimentacoesReferenciadas.Where(x => x is OrcamentoReferenciado).Select(x => x.MovimentacaoReferencia).ToListEmptyWhenNull();
            var movimentacoesReferenciadasDAVs = _movimentacaoRepositoryRead.GetIn(x => x.Id, movimetacoesReferenciadasAgendadas).OfType<Orcamento>();
            foreach (var movimentacoesReferenciadasDAV in movimentacoesReferenciadasDAVs)
            {
                if (movimentacoesReferenciadasDAV.Situacao.Is<Inutilizado>())
                    continue;

                movimentacoesReferenciadasDAV.Inutilizar(HistoricoFactory.Init()
                    .SetarNomeUsuario(orcamento.Historico.NomeUsuario)
                    .SetarSituacaoMovimentacao(12)
                    .SetarObservacao(string.Format("Mesclado no Orçamento número: {0}", orcamento.Numero))
                    .Criar());
            }
            _movimentacaoRepositoryWrite.Update(movimentacoesReferenciadasDAVs);
        }
    }
}
