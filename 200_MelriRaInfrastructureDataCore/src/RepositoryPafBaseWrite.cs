using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// Write repository of an entity that carries a PAF-ECF key: before each insert or replace the
    /// entity checks the key of what is written (IEntityPaf.ValidarChavePaf) and takes a new hash
    /// when it no longer matches, so that a record the program itself changed keeps a valid key.
    /// </summary>
    public class RepositoryPafBaseWrite<TEntity> : RepositoryBaseWrite<TEntity>, IRepositoryPafBaseWrite<TEntity>
        where TEntity : class, IEntity<ObjectId>, IEntityPaf<TEntity>
    {
        public override void Add(TEntity entity)
        {
            ValidarChavePaf(entity);
            base.Add(entity);
        }

        public override void Add(IEnumerable<TEntity> entities)
        {
            base.Add(ValidarChavesPaf(entities));
        }

        public override Task AddAsync(TEntity entity)
        {
            ValidarChavePaf(entity);
            return base.AddAsync(entity);
        }

        public override Task AddAsync(IEnumerable<TEntity> entities)
        {
            return base.AddAsync(ValidarChavesPaf(entities));
        }

        public override void Update(TEntity entity)
        {
            ValidarChavePaf(entity);
            base.Update(entity);
        }

        public override Task UpdateAsync(TEntity entity)
        {
            ValidarChavePaf(entity);
            return base.UpdateAsync(entity);
        }

        private static void ValidarChavePaf(TEntity entity) => entity?.ValidarChavePaf(entity);

        private static List<TEntity> ValidarChavesPaf(IEnumerable<TEntity> entities)
        {
            var lista = entities.ToList();
            lista.ForEach(ValidarChavePaf);
            return lista;
        }
    }
}
