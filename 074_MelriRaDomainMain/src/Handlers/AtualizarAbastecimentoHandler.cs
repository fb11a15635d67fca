/*
 * Keeps fueling records (RegistroAbastecimento) in step with fiscal documents by handling two
 * domain events. When an outgoing electronic invoice or a mobile sale takes effect, the records
 * behind its fuel items are marked as invoiced and a request to remove those fuelings is
 * published. When an incoming return invoice that references earlier movements takes effect, or an
 * outgoing invoice without references is cancelled, the shared helper marks the matching records
 * as cancelled and publishes a request to add the fuelings back. Each lookup is scoped to the
 * document's company, and records are updated before the request is published.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MongoDB.Bson;
using MelriRa.Domain.Core.Events;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class AtualizarAbastecimentoHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>, IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IRepositoryBaseWrite<RegistroAbastecimento> _registroAbastecimentoRepositoryWrite;
        private readonly IRepositoryRead<RegistroAbastecimento> _registroAbastecimentoRepositoryRead;
        private readonly IRepositoryRead<Movimentacao> _movimentacaoRepositoryRead;
        private readonly IEventPublisher _eventPublisher;

        public AtualizarAbastecimentoHandler(IRepositoryBaseWrite<RegistroAbastecimento> registroAbastecimentoRepositoryWrite, 
            IRepositoryRead<RegistroAbastecimento> registroAbastecimentoRepositoryRead, 
            IRepositoryRead<Movimentacao> movimentacaoRepositoryRead,
            IEventPublisher eventPublisher)
        {
            _registroAbastecimentoRepositoryWrite = registroAbastecimentoRepositoryWrite;
            _registroAbastecimentoRepositoryRead = registroAbastecimentoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _eventPublisher = eventPublisher;
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // The mobile-sale test casts the entity and treats a null cast result as false through
            // the ?? operator.
            if (domainEvent.Entity is NotaFiscalEletronicaSaida || (HelperObject.To<IMovimentacaoPedidoMobile>(domainEvent.Entity)?.IsVendaMobile ?? false))
            {
                // Materialized because the list is read both by the Any check and by the reference
                // projection.
                var itensAbastecimento = domainEvent.Entity.Itens.OfType<IItemSaidaCombustivel>().ToListEmptyWhenNull();

                if (!itensAbastecimento.Any())
                    return;

                // The entity is cast to IEntityEmpresa, so every document reaching this line must
                // implement it for the company filter.
                var registrosAbastecimento = _registroAbastecimentoRepositoryRead.Find(AbastecimentoSpecifications.PorAbastecimento(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(((IEntityEmpresa)domainEvent.Entity).EmpresaReferencia), itensAbastecimento.Select(x => x.AbastecimentoReferencia)));

                // Each found record is passed through RegistrarEmissaoNotaFiscal with the
                // effective document, and all results go to a single Update call.
                _registroAbastecimentoRepositoryWrite.Update(registrosAbastecimento.Select(x => x.RegistrarEmissaoNotaFiscal((IMovimentacaoEfetivacao)domainEvent.Entity)));

                // If no records matched, an empty list is published.
                _eventPublisher.Publish(new RemoverAbastecimentosRequest(registrosAbastecimento.Select(x => x.Abastecimento).ToListEmptyWhenNull()));
            }

            // The block above does not return, so every event reaches this point, and only
            // incoming electronic invoices go on.
            if (!(domainEvent.Entity is NotaFiscalEletronicaEntrada))
                return;

            // Only incoming invoices whose operation nature is a return are handled.
            if (domainEvent.NotaFiscal.NaturezaOperacao.TipoBaseNaturezaOperacao != TipoBaseNaturezaOperacao.Devolucao)
                return;

            if (!domainEvent.Entity.Itens.Any(x => x is IItemDocumentoFiscalEntradaCombustivel))
                return;

            // The referenced movements are taken as the original sales being returned.
            var referenciasAbastecimentosOrigem = domainEvent.Entity.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia);

            if (!referenciasAbastecimentosOrigem.Any())
                return;

            // Loads those original movements by id and collects their fuel sale items, so the
            // records reverted are those of the original sale, not items of the return document.
            var itensAbastecimentosMovimentacaoOrigem = _movimentacaoRepositoryRead.GetIn(x => x.Id, referenciasAbastecimentosOrigem).SelectMany(x => x.Itens.OfType<IItemSaidaCombustivel>());
            AtualizarAbastecimentos(itensAbastecimentosMovimentacaoOrigem, domainEvent.Entity);
        }

        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            // Only cancellations of outgoing electronic invoices are handled.
            if (!(domainEvent.Entity is NotaFiscalEletronicaSaida))
            {
                return;
            }

            // Outgoing invoices that reference other movements are skipped.
            if (domainEvent.Entity.MovimentacoesReferenciadas.Any())
            {
                return;
            }

            var itensAbastecimento = domainEvent.Entity.Itens.OfType<IItemSaidaCombustivel>().ToListEmptyWhenNull();

            AtualizarAbastecimentos(itensAbastecimento, domainEvent.Entity);
        }

        /// <summary>
        /// Finds the records for the given fuel items within the movement's company, marks them
        /// cancelled and publishes their fuelings to be added back.
        /// </summary>
        private void AtualizarAbastecimentos(IEnumerable<IItemSaidaCombustivel> itensAbastecimentos, IMovimentacaoEfetivacao movimentacao)
        {
            if (!itensAbastecimentos.Any())
                return;

            // Distinct keeps several items of one fueling from repeating its reference in the
            // query.
            IEnumerable<string> referenciasAbastecimentos = itensAbastecimentos.Select(x => x.AbastecimentoReferencia).Distinct();

            IEnumerable<RegistroAbastecimento> registrosAbastecimentoMovimentacoesOrigem = _registroAbastecimentoRepositoryRead.Find(AbastecimentoSpecifications.PorAbastecimento(EntityBaseEmpresaSpecification<RegistroAbastecimento>.PorEmpresa(((IEntityEmpresa)movimentacao).EmpresaReferencia), referenciasAbastecimentos));

            // The user name from the movement's history is recorded on each cancelled record.
            _registroAbastecimentoRepositoryWrite.Update(registrosAbastecimentoMovimentacoesOrigem.Select(x => x.RegistrarCancelamentoNotaFiscal(movimentacao.Historico.NomeUsuario)));

            // The add request also carries the company reference as a string.
            _eventPublisher.Publish(new AdicionarAbastecimentosRequest(registrosAbastecimentoMovimentacoesOrigem.Select(x => x.Abastecimento).ToListEmptyWhenNull(), ((IEntityEmpresa)movimentacao).EmpresaReferencia.ToString()));
        }
    }
}
