/*
 * Read side for tree entities, adding lookup by one unique code, by several codes, and GetAll.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IRepositoryTreeRead<TEntity> : IRepositoryRead<TEntity> where TEntity : class, IEntityTree
    {
        TEntity GetByCodigoUnico(string codigoUnico);

        List<TEntity> GetByListCodigoUnico(IEnumerable<string> codigosUnicos);

        IEnumerable<TEntity> GetAll();
    }
}
