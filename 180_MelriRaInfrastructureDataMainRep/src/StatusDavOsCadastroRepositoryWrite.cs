/*
 * Gives each new status record a numeric code taken from one shared counter document, keyed by the
 * type's name, that never starts below 1000.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.StatusDavOsCadastros;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class StatusDavOsCadastroRepositoryWrite: RepositoryWrite<StatusDavOsCadastro>, IStatusDavOsCadastroRepositoryWrite
    {
        public override void Add(StatusDavOsCadastro entity)
        {
            // The code is assigned first so the entity already carries it when base.Add runs.
            AdicionarCodigo(entity);
            base.Add(entity);
        }

        private void AdicionarCodigo(StatusDavOsCadastro entity)
        {
            // A code already above zero is kept, and the counter does not advance.
            if (entity.Codigo > 0) return;

            // A fresh or low counter jumps to 1000, so the increment below yields 1001. A counter
            // at 1500 is left alone and yields 1501.
            GarantirSequenciaMinima(1000);

            var sequence = GetCollection<Sequencia, string>().FindOneAndUpdate(x => x.Id.Equals(typeof(StatusDavOsCadastro).Name), Builders<Sequencia>.Update.Inc(x => x.Contador, 1), new FindOneAndUpdateOptions<Sequencia> { IsUpsert = true, ReturnDocument = ReturnDocument.After });

            entity.SetarCodigo((int)sequence.Contador);
        }

        public void GarantirSequenciaMinima(long minimo)
        {
            // $max only ever raises Contador, and the upsert creates the counter at minimo when it
            // is missing.
            GetCollection<Sequencia, string>().FindOneAndUpdate(x => x.Id.Equals(typeof(StatusDavOsCadastro).Name), Builders<Sequencia>.Update.Max(x => x.Contador, minimo), new FindOneAndUpdateOptions<Sequencia> { IsUpsert = true });
        }
    }
}
