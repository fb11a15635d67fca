/*
 * Gives each new external request a number from a shared counter document before it is stored.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas;
    using MelriRa.Infrastructure.Data.Core;

    using MongoDB.Driver;

    public class RequisicaoExternaRepositoryWrite : RepositoryBaseWrite<RequisicaoExterna>, IRequisicaoExternaRepositoryWrite
    {
        public override void Add(RequisicaoExterna entity)
        {
            // The number is set before base.Add, so the entity is saved with it.
            entity.SetarNumero(ObterNumero());
            base.Add(entity);
        }

        public long ObterNumero()
        {
            // FindOneAndUpdate atomically increments the counter with id "RequisicaoExterna" and
            // returns the updated document; upsert creates it when absent, so the first call
            // yields 1.
            return
                GetCollection<Sequencia, string>()
                    .FindOneAndUpdate(
                        x => x.Id.Equals("RequisicaoExterna"),
                        Builders<Sequencia>.Update.Inc(x => x.Contador, 1),
                        new FindOneAndUpdateOptions<Sequencia, Sequencia> { IsUpsert = true, ReturnDocument = ReturnDocument.After })
                    .Contador;
        }
    }
}
