/*
 * Writes WhatsApp share records. Both Update and Add swallow a duplicate-key write error and
 * rethrow any other write error.
 */
namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    using Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp;
    using Core;
    using MongoDB.Driver;
    using System;

    public class CompartilhamentoWhatsAppRepositoryWrite :
        RepositoryBaseWrite<CompartilhamentoWhatsApp>, ICompartilhamentoWhatsAppRepositoryWrite
    {
        /// <summary>
        /// This replaces the document with the same Id, and IsUpsert true inserts the entity when
        /// no such document exists.
        /// </summary>
        public override void Update(CompartilhamentoWhatsApp entity)
        {
            try
            {
                Collection.ReplaceOne(x => x.Id.Equals(entity.Id), entity, new UpdateOptions { IsUpsert = true });

            }
            catch (MongoWriteException Ex)
            {
                // On a duplicate key the method returns normally. The bare throw keeps the
                // original stack trace.
                if (Ex.WriteError.Category != ServerErrorCategory.DuplicateKey)
                {
                    throw;
                }
            }
        }

        public override void Add(CompartilhamentoWhatsApp entity)
        {
            try
            {
                Collection.InsertOne(entity);

            }
            catch (MongoWriteException Ex)
            {
                // Adding an entity whose key already exists is treated as success, with nothing
                // written.
                if (Ex.WriteError.Category != ServerErrorCategory.DuplicateKey)
                {
                    throw;
                }
            }
        }
    }
}
