/*
 * Keeps delivery records in step with two domain events. When a sale document is delivered, the
 * handler finds the matching delivery by company and document number and marks it delivered. When
 * an issuer is saved, it refreshes the search data of that company's deliveries. Reads go through
 * the read repository and writes through the write repository.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;

using System;
using System.Linq;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class DeliveryHandler :
        IDomainEventHandler<EntregouDocumentoAuxiliarEvent>,
        IDomainEventHandler<PersistiuEmitenteDomainEvent>
    {
        private readonly IRepositoryWrite<EntregaDelivery> _entregaRepositoryWrite;
        private readonly IRepositoryRead<EntregaDelivery> _entregaRepositoryRead;

        public DeliveryHandler(
            IRepositoryWrite<EntregaDelivery> entregaRepositoryWrite,
            IRepositoryRead<EntregaDelivery> entregaRepositoryRead
            )
        {
            _entregaRepositoryWrite = entregaRepositoryWrite;
            _entregaRepositoryRead = entregaRepositoryRead;
        }

        public void Handle(EntregouDocumentoAuxiliarEvent domainEvent)
        {
            EntregaDelivery entregaDeliveryGravar = null;
            Historico historico = null;

            try
            {
                DocumentoAuxiliarVendaBase documentoAuxiliarDelivery = domainEvent.Entity;

                // The company filter is applied before the number, so the same number in another
                // company does not match.
                entregaDeliveryGravar = _entregaRepositoryRead.FindOne(EntregaDeliverySpecification.PorNumero(EntityBaseEmpresaSpecification<EntregaDelivery>.PorEmpresa(documentoAuxiliarDelivery.EmpresaReferencia), documentoAuxiliarDelivery.Numero));

                // With no matching delivery, nothing is changed.
                if (entregaDeliveryGravar is null)
                    return;

                // Takes the first history entry whose situation is Entregue; with none, the next
                // line stamps the local DateTime.Now instead.
                historico = documentoAuxiliarDelivery.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Entregue);

                entregaDeliveryGravar.SetarDataHoraEntrega(historico?.DataHora ?? DateTime.Now);
                // The situation code comes from a new EntregaEfetuadaDto instance.
                entregaDeliveryGravar.SetarSituacaoEntrega(new EntregaEfetuadaDto().Codigo);

                _entregaRepositoryWrite.Update(entregaDeliveryGravar);
                return;
            }catch(Exception) { }
        }

        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            // The issuer's Id serves as the company filter; each delivery without search
            // information is refreshed and then updated one at a time.
            _entregaRepositoryRead.ForEachAsync(
                EntregaDeliverySpecification.SemInformacaoPesquisa(
                    EntityBaseEmpresaSpecification<EntregaDelivery>.PorEmpresa(domainEvent.Emitente.Id)
                )
                , delivery => { delivery.AtualizarInformacaoPesquisa(); _entregaRepositoryWrite.Update(delivery); }
            );
        }
    }
}
