/*
 * Handles the event raised when a service invoice is voided by unlinking it from the service
 * orders it billed. It reloads the invoice through the read repository, collects the ids of the
 * billed auxiliary documents it references, and loads those documents in one query. Each service
 * order among them drops its service fiscal document references, and the loaded set is then saved
 * in a single write-repository update.
 */
using System.Linq;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.TransacionamentoEntreEmpresas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Factories;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Keys;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.EFDPisCofins.Utils;
using MelriRa.Infrastructure.Crosscutting.Utils;
using MelriRa.Infrastructure.Data.Core.Interfaces;


namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class DocumentoFiscalServicoHandler : 
        IDomainEventHandler<InutilizouNotaFiscalServicoEvent>
    {
        readonly IMovimentacaoRepositoryRead movimentacaoRepositoryRead;
        readonly IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite;

        

        public DocumentoFiscalServicoHandler(
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite)
        {
            
            this.movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            this.movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
        }

        public void Handle(InutilizouNotaFiscalServicoEvent domainEvent)
        {
            // Keeps only references that implement the billed auxiliary document interface and
            // takes the id of the movement each one points to.
            var listaIdNotaServico = (movimentacaoRepositoryRead.FindOne(EntityEmpresaSpecification<Movimentacao>.PorId(domainEvent.Entity.Id))
                                                               as NotaFiscalServico)
                                                               .MovimentacoesReferenciadas
                                                               .Where(x => x is IDocumentoAuxiliarReferenciadoFaturado)
                                                               .Select(x => x.MovimentacaoReferencia)
                                                               .ToListEmptyWhenNull();

            // Loads every referenced movement at once by matching its id against the collected
            // list.
            var notaServico = movimentacaoRepositoryRead.GetIn(x => x.Id, listaIdNotaServico);

            var orderServico = notaServico.OfType<DocumentoAuxiliarVendaOrdemServico>();

            // When none of the loaded movements is a service order, nothing is written.
            if (orderServico.Any())
            {
                foreach (var item in orderServico)
                    item.RemoverDocumentosFiscaisServicoReferencia();

                // Passes the whole loaded set to the update, not just the service orders.
                movimentacaoRepositoryWrite.Update(notaServico);
            }
        }
    }
}
