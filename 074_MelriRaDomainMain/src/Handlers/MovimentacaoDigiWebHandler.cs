/*
 * Writes ObjetoDigiWeb sync records when a movement is persisted: one for the movement and one for
 * each record it refers to. Handle acts only when DashboardEnderecoServidor.Carregar() returns a
 * value, and it does the work on a new thread so the caller returns at once. On that thread,
 * people, sale/service objects, cost centres, chart-of-account entries and accounts are each added
 * only when the read repository finds no record for them. The movement's own record comes last: it
 * is added if new, or set back to not synchronized if it exists. Every step uses the two injected
 * repositories.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Linq;
using System.Threading;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class MovimentacaoDigiWebHandler :
        IDomainEventHandler<PersistiuMovimentacaoEvent>
    {
        /// <summary>
        /// Queried before every add, so that an id with an existing sync record is not added again.
        /// </summary>
        private readonly IRepositoryRead<ObjetoDigiWeb> _repositoryRead;
        private readonly IRepositoryBaseWrite<ObjetoDigiWeb> _repositoryWrite;

        public MovimentacaoDigiWebHandler(IRepositoryRead<ObjetoDigiWeb> repositoryRead, IRepositoryBaseWrite<ObjetoDigiWeb> repositoryWrite)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
        }

        /// <summary>
        /// Two concurrent events for the same movement each run their own thread. Both may find no
        /// record and both add one, because the check and the add are not done together.
        /// </summary>
        public void Handle(PersistiuMovimentacaoEvent domainEvent)
        {
            if (DashboardEnderecoServidor.Carregar() != null)
            {
                // The thread is started and not awaited. Errors and completion are never reported
                // back to the publisher of the event.
                var thread = new Thread(() =>
                {
                    // An exception in any step skips the steps after it, including the movement's
                    // own record, and is not passed on.
                    try
                    {
                        var entity = domainEvent.Entity;

                        if (entity.Pessoa.IsNotNull())
                            PessoaPersistir(entity.Pessoa);

                        entity.ToDo<IMovimentacaoVendedor>(VendedorPersistir);
                        entity.ToDo<IMovimentacaoTecnico>(TecnicoPersistir);

                        // The `as` casts give null when the entity is not of that type, and each
                        // helper returns early on null. This lets every movement go through the
                        // same sequence.
                        AuxliarVendaOrdemServico(entity as DocumentoAuxiliarVendaOrdemServico);

                        CentroCustoPersistir(entity as IMovimentacaoPagamentoRecebimento);
                        PagamentoRecebimentoPersistir(entity as IMovimentacaoPagamentoRecebimento);
                        ContaPersistir(entity as IMovimentacaoPagamentoRecebimento);

                        // Dependencies are queued before this lookup. As a result, the movement's
                        // record is written or reset only after the records it refers to.
                        var objetoDigiWebSalvar = _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorMovimentacao(EntityBaseSpecification<ObjetoDigiWeb>.All(), entity.Id));

                        if (objetoDigiWebSalvar.IsNull())
                            _repositoryWrite.Add(FluentFactory<MovimentacaoSincronizacaoFactory>.Init().SetarMovimentacaoId(domainEvent.Entity.Id).Criar());
                        else
                            _repositoryWrite.Update(objetoDigiWebSalvar.SetarNaoSincronizado());
                    }
                    catch (Exception) { }
                });

                thread.Start();
            }
        }

        /// <summary>
        /// The lookup uses PessoaReferencia, not the history entry's own id. Several history
        /// snapshots of one person therefore share a single sync record.
        /// </summary>
        private void PessoaPersistir(PessoaHistorico pessoaHistorico)
        {
            if (pessoaHistorico.IsNotNull() && _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPessoa(EntityBaseSpecification<ObjetoDigiWeb>.All(), pessoaHistorico.PessoaReferencia)).IsNull())
                _repositoryWrite.Add(FluentFactory<PessoaSincronizacaoFactory>.Init().SetarPessoaId(pessoaHistorico.PessoaReferencia).Criar());
        }

        /// <summary>
        /// Each listed object is checked and added on its own. A document with no objects adds
        /// nothing.
        /// </summary>
        private void AuxliarVendaOrdemServico(DocumentoAuxiliarVendaOrdemServico auxliarVendaOrdemServico)
        {
            if (auxliarVendaOrdemServico.IsNull())
                return;

            foreach (var objeto in auxliarVendaOrdemServico.Objetos)
            {
                if (_repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPessoa(EntityBaseSpecification<ObjetoDigiWeb>.All(), objeto.Objeto.Id)).IsNull())
                    _repositoryWrite.Add(FluentFactory<ObjetoSincronizacaoFactory>.Init().SetarObjetoId(objeto.Objeto.Id).Criar());
            }
        }

        private void PagamentoRecebimentoPersistir(IMovimentacaoPagamentoRecebimento movimentacaoPagamentoRecebimento)
        {
            // Carregar() is evaluated again here on the worker thread, independently of the check
            // made in Handle.
            if (DashboardEnderecoServidor.Carregar() == null)
                return;

            if (movimentacaoPagamentoRecebimento.IsNull())
                return;

            foreach (var parcela in movimentacaoPagamentoRecebimento.PagamentoRecebimento.Parcelas)
            {
                // Only the last history entry of each installment is used. With an empty history,
                // LastOrDefault gives null and the installment is skipped, as it is when that
                // entry has no PlanoConta.
                if (parcela.Historico.LastOrDefault().IsNotNull() && parcela.Historico.LastOrDefault().PlanoConta.IsNotNull() &&
                    _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorPlanoConta(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcela.Historico.LastOrDefault().PlanoConta.Id)).IsNull())
                    _repositoryWrite.Add(FluentFactory<PlanoContaSincronizacaoFactory>.Init().SetarPlanoContaId(parcela.Historico.LastOrDefault().PlanoConta.Id).Criar());
            }
        }

        private void CentroCustoPersistir(IMovimentacaoPagamentoRecebimento movimentacaoPagamentoRecebimento)
        {
            if (DashboardEnderecoServidor.Carregar() == null)
                return;

            if (movimentacaoPagamentoRecebimento.IsNull())
                return;

            foreach (var parcela in movimentacaoPagamentoRecebimento.PagamentoRecebimento.Parcelas)
            {
                // Same rule as for chart-of-account entries. Installments whose last history entry
                // has no CentroCusto add nothing.
                if (parcela.Historico.LastOrDefault().IsNotNull() && parcela.Historico.LastOrDefault().CentroCusto.IsNotNull() &&
                    _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorCentroCusto(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcela.Historico.LastOrDefault().CentroCusto.Id)).IsNull())
                    _repositoryWrite.Add(FluentFactory<CentroCustoSincronizacaoFactory>.Init().SetarCentroCustoId(parcela.Historico.LastOrDefault().CentroCusto.Id).Criar());
            }
        }

        private void ContaPersistir(IMovimentacaoPagamentoRecebimento movimentacaoPagamentoRecebimento)
        {
            if (DashboardEnderecoServidor.Carregar() == null)
                return;

            if (movimentacaoPagamentoRecebimento.IsNull())
                return;

            foreach (var parcela in movimentacaoPagamentoRecebimento.PagamentoRecebimento.Parcelas)
            {
                // Unlike the cost-centre and chart-of-account steps, there is no null check on the
                // account itself. ContaReferencia is looked up whenever the last history entry
                // exists.
                if (parcela.Historico.LastOrDefault().IsNotNull() &&
                    _repositoryRead.FindOne(ObjetoDigiWebSpecifications.PorConta(EntityBaseSpecification<ObjetoDigiWeb>.All(), parcela.Historico.LastOrDefault().ContaReferencia)).IsNull())
                    _repositoryWrite.Add(FluentFactory<ContaSincronizacaoFactory>.Init().SetarContaId(parcela.Historico.LastOrDefault().ContaReferencia).Criar());
            }
        }

        private void VendedorPersistir(IMovimentacaoVendedor movimentacaoVendedor)
        {
            PessoaPersistir(movimentacaoVendedor.Vendedor);
        }

        /// <summary>
        /// The parameter name says vendor, but it receives the technician interface and passes its
        /// Tecnico to the person step.
        /// </summary>
        private void TecnicoPersistir(IMovimentacaoTecnico movimentacaoVendedor)
        {
            PessoaPersistir(movimentacaoVendedor.Tecnico);
        }
    }
}
