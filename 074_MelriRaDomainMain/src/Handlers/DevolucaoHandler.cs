/*
 * Keeps a customer's store-credit ledger in step with fiscal documents, returns, installment
 * settlements and CT-e events. It does this by writing ItemDebitoCliente, ItemCreditoCliente and
 * ItemDebitoClienteCancelado entries through one shared write repository. Confirmation handlers
 * sum a movement's vale troca payments or installments and record one debit tagged with the
 * movement Id. Cancellation handlers later find that debit by the same Id and write a cancelled
 * entry for the same person and value, so a cancel has an effect only after the matching debit was
 * stored. Every ledger write runs inside an unawaited Task.Run, so Handle returns at once and
 * failures are only logged.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System.Linq;
using System.Threading.Tasks;
using System;

using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Subscribes to eight domain events; the handler keeps no per-event state, and each call reads
    /// only its event plus the repositories injected below.
    /// </summary>
    [DoNotVirtualize]
    public class DevolucaoHandler : 
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouRegistroDevolucaoEvent>,
        IDomainEventHandler<DepoisEstornarParcelaEvent>,
        IDomainEventHandler<DepoisQuitarParcelaEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent>,
        IDomainEventHandler<EfetivouConhecimentoTransporteEletronicoEvent>,
        IDomainEventHandler<CancelouConhecimentoTransporteEletronicoEvent>
    {
        /// <summary>
        /// Species code compared against payment species codes to pick out vale troca payments and
        /// installments, both on movements and on the last settlement history of an installment.
        /// </summary>
        private const int CodigoEspecieValeTroca = 22;

        /// <summary>
        /// Single sink for every entry this handler creates: debits, credits and cancelled debits
        /// are all added here, so each of those types must be storable as ItemCreditoDebitoCliente.
        /// </summary>
        private readonly IRepositoryBaseWrite<ItemCreditoDebitoCliente> itemCreditoDebitoClienteRepositoryWrite;
        /// <summary>
        /// Used by both cancellation handlers that locate a previously written debit through its
        /// MovimentacaoReferencia.
        /// </summary>
        private readonly IRepositoryRead<ItemDebitoCliente> itemCreditoDebitoClienteRepositoryRead;
        private readonly IConfiguracaoRepositoryRead configuracaoRepositoryRead;
        private readonly IRepositoryRead<ItemCreditoCliente> itemCreditoClienteRepositoryRead;

        /// <summary>
        /// Dependencies are stored as given, with no null checks, so a missing repository only
        /// surfaces as a logged exception inside a background task.
        /// </summary>
        public DevolucaoHandler
            (
                IRepositoryBaseWrite<ItemCreditoDebitoCliente> itemCreditoDebitoClienteRepositoryWrite,
                IRepositoryRead<ItemDebitoCliente> itemCreditoDebitoClienteRepositoryRead,
                IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                IRepositoryRead<ItemCreditoCliente> itemCreditoClienteRepositoryRead
            )
        {
            this.itemCreditoDebitoClienteRepositoryWrite = itemCreditoDebitoClienteRepositoryWrite;
            this.itemCreditoDebitoClienteRepositoryRead = itemCreditoDebitoClienteRepositoryRead;
            this.configuracaoRepositoryRead = configuracaoRepositoryRead;
            this.itemCreditoClienteRepositoryRead = itemCreditoClienteRepositoryRead; 
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // The lambda captures domainEvent and reads its entity after Handle has returned, so
            // the entity must still hold the same state when the task runs.
            Task.Run(() =>
            {
                try
                {
                    // The configuration is fetched by the company reference as a string and cast;
                    // a failed lookup or cast lands in the catch below and nothing is written.
                    var configuracao = (Configuracao)configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString());

                    // First group of entry types takes vale troca from the movement's payment
                    // list; the flag check means debits are written here only when
                    // GerarMovimentacaoFinanceiraCreditoLoja is false.
                    if
                    (
                        (
                            domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoVenda ||
                            domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoVendaConsignado ||
                            domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoNotaDebitoCliente ||
                            domainEvent.Entity.Tipo == TipoMovimentacao.EntradaCreditoBaixaContaPagar
                        ) &&
                        configuracao.Financeiro.GerarMovimentacaoFinanceiraCreditoLoja.Valor == false
                    )
                    {
                        domainEvent.Entity.ToDo<IMovimentacaoPagamento>(movimentacao =>
                        {
                            var itemsValeTroca = movimentacao.Pagamentos.OfType<ItemPagamentoValeTroca>().ToListEmptyWhenNull();

                            // Example: vale troca payments of 30 and 20 give one debit of 50 for
                            // the movement's person, referencing the entity Id so a later
                            // cancellation can find it.
                            var debitoCliente = new ItemDebitoCliente(domainEvent.Entity.Pessoa.PessoaReferencia, itemsValeTroca.Sum(x => x.Valor), domainEvent.Entity.Id);

                            // The debit is built even when the list is empty, but it is stored
                            // only if at least one vale troca payment exists, so no zero-value
                            // entries appear.
                            if (itemsValeTroca.Any())
                                itemCreditoDebitoClienteRepositoryWrite.Add(debitoCliente);
                        });
                    }

                    // Second group of entry types keeps vale troca as receivable installments
                    // instead of payments, so they are found by species code rather than by item
                    // type.
                    if
                    (
                        (
                            domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoVendaCFOPNaoSelecionavelGeralCasoExista ||
                            domainEvent.Entity.Tipo == TipoMovimentacao.EntradaNotaRecebimento ||
                            domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoRecebimento
                        ) &&
                        configuracao.Financeiro.GerarMovimentacaoFinanceiraCreditoLoja.Valor == false
                    )
                    {
                        domainEvent.Entity.ToDo<IMovimentacaoPagamentoRecebimento>(movimentacao =>
                        {
                            // Only ParcelaRecebimento installments whose species code equals
                            // CodigoEspecieValeTroca count; other installment types and species
                            // are ignored.
                            var itemsValeTroca = movimentacao.PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimento>().Where(x => x.EspeciePagamento.Codigo == CodigoEspecieValeTroca).ToListEmptyWhenNull();

                            var debitoCliente = new ItemDebitoCliente(domainEvent.Entity.Pessoa.PessoaReferencia, itemsValeTroca.Sum(x => x.Valor), domainEvent.Entity.Id);

                            if (itemsValeTroca.Any())
                                itemCreditoDebitoClienteRepositoryWrite.Add(debitoCliente);
                        });
                    }
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao efetivar um documento fiscal.", ex);
                }
            });
        }

        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            Task.Run(() =>
            {
                try
                {
                    // Covers both entry-type groups from the confirmation handler, but unlike it
                    // this handler does not check the configuration flag.
                    if
                    (
                        domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoVenda ||
                        domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoVendaConsignado ||
                        domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoNotaDebitoCliente ||
                        domainEvent.Entity.Tipo == TipoMovimentacao.EntradaCreditoBaixaContaPagar ||
                        domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoVendaCFOPNaoSelecionavelGeralCasoExista ||
                        domainEvent.Entity.Tipo == TipoMovimentacao.EntradaNotaRecebimento ||
                        domainEvent.Entity.Tipo == TipoMovimentacao.EntradaDevolucaoRecebimento
                    )
                    {
                        // Finds the debit written at confirmation through the movement Id; a
                        // document with no vale troca has no debit and ends at the null check.
                        var debito = itemCreditoDebitoClienteRepositoryRead.GetOneBy(x => x.MovimentacaoReferencia, domainEvent.Entity.Id);

                        if (debito is null)
                            return;

                        // The cancelled entry copies the person and value of the original debit,
                        // and takes user name and observation from the entity's history.
                        var debitoCancelado = new ItemDebitoClienteCancelado(debito.PessoaReferencia, debito.Valor, domainEvent.Entity.Historico.NomeUsuario, domainEvent.Entity.Historico.Observacao);

                        itemCreditoDebitoClienteRepositoryWrite.Add(debitoCancelado);
                    }
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao cancelar um documento fiscal.", ex);
                }
            });
        }

        public void Handle(CancelouRegistroDevolucaoEvent domainEvent)
        {
            Task.Run(() =>
            {
                try
                {
                    // Returns are matched through the credit's DevolucaoReferencia, not through a
                    // movement reference, and a missing credit is silently skipped.
                    var credito = itemCreditoClienteRepositoryRead.GetOneBy(x => x.DevolucaoReferencia, domainEvent.Entity.Id);

                    if (credito != null)
                    {
                        // Writes a cancelled debit equal to the original credit's value, with an
                        // empty observation since this event supplies only the user name.
                        var debitoCancelado = new ItemDebitoClienteCancelado(credito.PessoaReferencia, credito.Valor, domainEvent.Entity.NomeUsuario, "");

                        itemCreditoDebitoClienteRepositoryWrite.Add(debitoCancelado);
                    }
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao cancelar uma devolução.", ex);
                }
            });
        }

        public void Handle(DepoisEstornarParcelaEvent domainEvent)
        {
            // The condition is evaluated synchronously on the caller's thread: the installment
            // must be receivable, must have a settlement history, and that last settlement must
            // use species CodigoEspecieValeTroca or code 5.
            if
            (
                (domainEvent.Parcela is ParcelaRecebimento) &&
                !(domainEvent.Parcela.Historico.LastOrDefault(x => x is HistoricoQuitado) is null) &&
                (
                    domainEvent.Parcela.Historico.LastOrDefault(x => x is HistoricoQuitado).EspeciePagamento.Codigo == CodigoEspecieValeTroca ||
                    domainEvent.Parcela.Historico.LastOrDefault(x => x is HistoricoQuitado).EspeciePagamento.Codigo == 5
                )
            )
            {
                Task.Run(() =>
                {
                    try
                    {
                        // Reverting the settlement gives the amount back as a credit, using the
                        // Valor of the last settlement history; the default ObjectId means it is
                        // tied to no movement.
                        var creditoCliente = new ItemCreditoCliente(domainEvent.Parcela.Pessoa.Id, domainEvent.Parcela.Historico.LastOrDefault(x => x is HistoricoQuitado).Valor, default(ObjectId));

                        itemCreditoDebitoClienteRepositoryWrite.Add(creditoCliente);
                    }
                    catch (Exception ex)
                    {
                        LoggerFactory.CreateLog().LogError("Ocorreu um erro ao efetivar um recebimento.", ex);
                    }
                });
            }
        }

        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            // Settlement with and without card or digital-wallet installment generation share the
            // same handling.
            TratarQuitacaoParcela(domainEvent.Parcela);
        }

        /// <summary>
        /// Settled receivable installments whose last settlement used vale troca consume store
        /// credit, so a debit is recorded for the person.
        /// </summary>
        private void TratarQuitacaoParcela(Parcela parcela)
        {
            if 
            (
                (parcela is ParcelaRecebimento) &&
                !(parcela.Historico.LastOrDefault(x => x is HistoricoQuitado) is null) &&
                (parcela.Historico.LastOrDefault(x => x is HistoricoQuitado).EspeciePagamento.Codigo == CodigoEspecieValeTroca)
            )
            {
                Task.Run(() =>
                {
                    try
                    {
                        // Uses the installment's ValorQuitacao rather than the history entry's
                        // Valor, and links to no movement through the default ObjectId.
                        var debitoCliente = new ItemDebitoCliente(parcela.Pessoa.Id, parcela.ValorQuitacao, default(ObjectId));

                        itemCreditoDebitoClienteRepositoryWrite.Add(debitoCliente);
                    }
                    catch (Exception ex)
                    {
                        LoggerFactory.CreateLog().LogError("Ocorreu um erro ao gerar débito.", ex);
                    }
                });
            }
        }

        public void Handle(DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent domainEvent)
        {
            TratarQuitacaoParcela(domainEvent.Parcela);
        }

        /// <summary>
        /// Picks which party of the CT-e the store-credit debit belongs to, from the
        /// isOutrosServicos flag or the configured PessoaFinanceiro.
        /// </summary>
        private ObjectId ObterPessoaFinanceiroCte(ConhecimentoTransporteEletronico conhecimento)
        {
            // For other-services CT-e the tomador is returned directly, with no fallback to the
            // sender.
            if (conhecimento.isOutrosServicos)
                return conhecimento.Tomador.PessoaReferencia;

            var ret = ObjectId.Empty;

            switch (conhecimento.PessoaFinanceiro)
            {
                case PessoaFinanceiroCte.Remetente: ret = conhecimento.Remetente.PessoaReferencia;
                    break;
                case PessoaFinanceiroCte.Destinatario: ret = conhecimento.Destinatario.PessoaReferencia;
                    break;
                case PessoaFinanceiroCte.Expedidor: ret = conhecimento.Expedidor.PessoaReferencia;
                    break;
                case PessoaFinanceiroCte.Recebedor: ret = conhecimento.Recebedor.PessoaReferencia;
                    break;
                case PessoaFinanceiroCte.Tomador: ret = conhecimento.Tomador.PessoaReferencia;
                    break;
                default:
                    break;
            }


            // An unmatched PessoaFinanceiro value, or a chosen party whose reference is empty,
            // falls back to the sender; for example PessoaFinanceiro Expedidor with an empty
            // expedidor reference yields the remetente.
            if (ret == ObjectId.Empty)
                ret = conhecimento.Remetente.PessoaReferencia;
            return ret;
        }

        public void Handle(EfetivouConhecimentoTransporteEletronicoEvent domainEvent)
        {
            Task.Run(() =>
            {
                try
                {
                    var configuracao = (Configuracao)configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString());

                    // When the company generates financial movements for store credit, CT-e
                    // confirmation writes nothing here.
                    if (configuracao.Financeiro.GerarMovimentacaoFinanceiraCreditoLoja.Valor)
                        return;


                    domainEvent.Entity.ToDo<IMovimentacaoPagamentoRecebimento>(movimentacao =>
                    {
                        var itemsValeTroca = movimentacao.PagamentoRecebimento.Parcelas.OfType<ParcelaRecebimento>().Where(x => x.EspeciePagamento.Codigo == CodigoEspecieValeTroca).ToListEmptyWhenNull();

                        // Same summing as for fiscal documents, but the person comes from
                        // ObterPessoaFinanceiroCte instead of the entity's Pessoa.
                        var debitoCliente = new ItemDebitoCliente(ObterPessoaFinanceiroCte(domainEvent.Entity), itemsValeTroca.Sum(x => x.Valor), domainEvent.Entity.Id);

                        if (itemsValeTroca.Any())
                            itemCreditoDebitoClienteRepositoryWrite.Add(debitoCliente);
                    });

                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao efetivar um CT-e.", ex);
                }
            });
        }

        public void Handle(CancelouConhecimentoTransporteEletronicoEvent domainEvent)
        {
            Task.Run(() =>
            {
                try
                {
                    var configuracao = (Configuracao)configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString());

                    // Mirrors the confirmation guard, so with the flag set no debit exists to
                    // cancel and the lookup is skipped.
                    if (configuracao.Financeiro.GerarMovimentacaoFinanceiraCreditoLoja.Valor)
                        return;

                    // Matches the debit written by the CT-e confirmation handler through the CT-e
                    // Id.
                    var debito = itemCreditoDebitoClienteRepositoryRead.GetOneBy(x => x.MovimentacaoReferencia, domainEvent.Entity.Id);


                    if (debito is null)
                        return;

                    // Cancels the debit's value for the debit's person, which may be a party other
                    // than the CT-e's sender when PessoaFinanceiro chose one.
                    var debitoCancelado = new ItemDebitoClienteCancelado(debito.PessoaReferencia, debito.Valor, domainEvent.Entity.Historico.NomeUsuario, domainEvent.Entity.Historico.Observacao);

                    itemCreditoDebitoClienteRepositoryWrite.Add(debitoCancelado);
                }
                catch (Exception ex)
                {
                    LoggerFactory.CreateLog().LogError("Ocorreu um erro ao cancelar um CT-e.", ex);
                }
            });
        }
    }
}
