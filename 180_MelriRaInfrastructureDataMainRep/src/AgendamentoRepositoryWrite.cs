/*
 * Writes scheduled items to the document store, with a bulk backfill for the Cancelado field and
 * an insert that calls the driver directly.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using Core;
    using Domain.Main.Aggregates.AuxiliaresAgg.Agendamentos;
    using System.Threading.Tasks;
    using MongoDB.Driver;

    public class AgendamentoRepositoryWrite :
        RepositoryBaseWrite<Agendamento>, IAgendamentoRepositoryWrite
    {

        #region Methods
        /// <summary>
        /// Only documents with no Cancelado field are changed, and each gets false; documents
        /// already holding true or false stay as they are, and IsUpsert false creates nothing when
        /// none match.
        /// </summary>
        public Task AdicionarPropriedadeCancelado()
        {
            return Collection.UpdateManyAsync(
                Builders<Agendamento>.Filter.Exists(x => x.Cancelado, false),
                Builders<Agendamento>.Update.Set(x => x.Cancelado, false),
                new UpdateOptions { IsUpsert = false });
        }


        /// <summary>
        /// This goes straight to the driver's InsertOneAsync instead of the base behaviour.
        /// </summary>
        public override Task AddAsync(Agendamento entity)
        {
            return Collection.InsertOneAsync(entity);
        }

        #endregion
    }
}
