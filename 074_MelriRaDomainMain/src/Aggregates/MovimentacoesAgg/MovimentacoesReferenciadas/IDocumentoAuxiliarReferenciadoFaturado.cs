/*
 * Exposes MovimentacaoReferencia, an ObjectId pointing to another movimentacao.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas
{
    public interface IDocumentoAuxiliarReferenciadoFaturado
    {
        ObjectId MovimentacaoReferencia { get; }
    }
}
