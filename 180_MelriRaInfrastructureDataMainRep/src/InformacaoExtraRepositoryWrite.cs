/*
 * Gives each extra-information record a sequential Codigo before it is inserted or updated,
 * drawing numbers from a shared counter document in the Sequencia collection.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesExtras;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class InformacaoExtraRepositoryWrite : RepositoryWrite<InformacaoExtra>, IInformacaoExtraRepositoryWrite
    {
        public override void Add(InformacaoExtra entity)
        {
            AdicionarCodigo(entity);
            base.Add(entity);

        }

        private void AdicionarCodigo(InformacaoExtra entity)
        {
            // A code already set (greater than zero) is kept, so an update never renumbers a
            // record.
            if (entity.Codigo > 0)
                return;

            var collectionSequencia = GetCollection<Sequencia, string>();
            // The counter document is keyed by the type name, and the increment and read happen in
            // one atomic FindOneAndUpdate; ReturnDocument.After returns the new value. Example:
            // Contador 41 becomes 42 and the entity gets 42. If no counter exists, the upsert
            // creates it with Contador 1.
            var sequencia = collectionSequencia.FindOneAndUpdate(x => x.Id.Equals(typeof(InformacaoExtra).Name),
                                                                 Builders<Sequencia>.Update.Inc(x => x.Contador, 1),
                                                                 new FindOneAndUpdateOptions<Sequencia, Sequencia>
                                                                 {
                                                                     IsUpsert = true,
                                                                     ReturnDocument = ReturnDocument.After
                                                                 });
            entity.SetarCodigo(sequencia.Contador);
        }

        public override void Update(InformacaoExtra entity)
        {
            AdicionarCodigo(entity);
            base.Update(entity);
        }
    }
}
