/*
 * Writes user records. Update raises an after-update event, and ObterSequenciaImpressaoDigital
 * hands out fingerprint ids from a shared counter document.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class UsuarioRepositoryWrite : RepositoryWrite<UsuarioBase>, IUsuarioRepositoryWrite
    {
        public override void Update(UsuarioBase entity)
        {
            base.Update(entity);

            // Raised only once base.Update has returned, so no event follows an update that
            // throws.
            DomainEvent.Raise(new DepoisAtualizarEntityEvent<UsuarioBase>(entity));
        }

        public long ObterSequenciaImpressaoDigital()
        {
            // Atomically increments the Sequencia document whose Id is "UsuarioBase". Upsert
            // creates it on the first call, and After returns the incremented value, so the first
            // id is 1.
            var sequenciaUsuarioCollection = GetCollection<Core.Sequencia, string>();
            var filtro = new FilterDefinitionBuilder<Core.Sequencia>().Eq(x => x.Id, nameof(UsuarioBase));
            var atualizacao = Builders<Core.Sequencia>.Update.Inc(x => x.Contador, 1);

            var opcoes = new FindOneAndUpdateOptions<Core.Sequencia>()
            {
                IsUpsert = true,
                ReturnDocument = ReturnDocument.After
            };

            var sequencia = sequenciaUsuarioCollection.FindOneAndUpdate(filtro, atualizacao, opcoes);

            return sequencia.Contador;
        }
    }
}
