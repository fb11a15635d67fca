/*
 * Reads segmentation records and adds a query that returns the whole collection.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    #region

    using System.Collections.Generic;

    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
    using MelriRa.Infrastructure.Data.Core;

    using MongoDB.Driver;

    #endregion

    public class SegmentacaoRepositoryRead : RepositoryRead<Segmentacao>, ISegmentacaoRepositoryRead
    {
        public IEnumerable<Segmentacao> GetAll()
        {
            // Filter.Empty matches every document, and ToList loads them all into memory at once,
            // with no paging.
            return Collection.Find(Builders<Segmentacao>.Filter.Empty).ToList();
        }
    }
}
