/*
 * Links receipts to the fiscal document that references them when that document is finalized or
 * cancelled. Both events cast their entity to DocumentoFiscal and pass it to one private Handle.
 * Handle gathers the ids of references of type CupomFiscalReferenciado and loads those movements
 * through the read repository. It asks each CupomFiscal found to record the document, then saves
 * them through the write repository.
 */
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Handlers
{
  [DoNotVirtualize]
  public class CupomFiscalHandler : 
    IDomainEventHandler<EfetivouDocumentoFiscalEvent>, 
    IDomainEventHandler<CancelouDocumentoFiscalEvent>
  {
    private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
    private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;

    public CupomFiscalHandler(IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
      IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite)
    {
      _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
      _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
    }

    public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
    {
      // The "as" cast yields null for an entity that is not a DocumentoFiscal, and Handle then
      // returns without doing anything.
      Handle(domainEvent.Entity as DocumentoFiscal);
    }

    public void Handle(CancelouDocumentoFiscalEvent domainEvent)
    {
      Handle(domainEvent.Entity as DocumentoFiscal);
    }

    private void Handle(DocumentoFiscal documentoFiscal)
    {
      if (documentoFiscal == null) return;

      // Only references of type CupomFiscalReferenciado count, and only their
      // MovimentacaoReferencia id is kept.
      var references = documentoFiscal.MovimentacoesReferenciadas.Where(x => x is CupomFiscalReferenciado)
        .Select(x => x.MovimentacaoReferencia).ToListEmptyWhenNull();

      // With no receipt references, the method returns before querying the repository.
      if (references.IsEmpty()) return;

      // Preencher referencia para cada cupom 
      var cuponsReferenciadosPor = _movimentacaoRepositoryRead.GetIn<ObjectId>(x => x.Id, references).OfType<CupomFiscal>();
      // OfType drops loaded movements that are not CupomFiscal. Select is lazy, so
      // PreencherMovimentacaoReferenciada runs only as the sequence is enumerated.
      _movimentacaoRepositoryWrite.Update(cuponsReferenciadosPor.Select(cupomFiscal => cupomFiscal.PreencherMovimentacaoReferenciada(documentoFiscal)));
    }
  }
}
