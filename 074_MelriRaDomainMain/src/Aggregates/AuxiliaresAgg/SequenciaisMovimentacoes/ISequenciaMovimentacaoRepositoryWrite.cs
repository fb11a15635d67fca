/*
 * Write contract that issues the next long sequence number, either by sequence id or by subtype
 * plus company, and sets a company's sequence to a given value.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes
{
    public interface ISequenciaMovimentacaoRepositoryWrite : IRepositoryWrite<SequenciaMovimentacao>
    {
        long Proximo(ObjectId id);
        long Proximo<T>(ObjectId empresaReferencia) where T : SequenciaMovimentacao;
        void SetarSequencia<T>(ObjectId empresaReferencia, long sequencia) where T : SequenciaMovimentacao;
    }
}
