/*
 * Read side for company-owned entities. It extends IRepositoryRead with GetIn and GetOneBy
 * overloads that also take the company, either as an IUsuarioIdentity or as a reference string.
 * Each overload mirrors the unscoped method of the same name and adds only that company argument.
 */
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Infrastructure.Data.Core.Interfaces
{
    public interface IRepositoryEmpresaRead<TEntity> : IRepositoryRead<TEntity>
        where TEntity : class, IEntity<ObjectId>, IEntityEmpresa
    {
        IEnumerable<TEntity> GetIn<TField>(Expression<System.Func<TEntity, TField>> field, IEnumerable<TField> fieldData, IUsuarioIdentity usuarioIdentity);

        IEnumerable<TEntity> GetIn<TField>(Expression<System.Func<TEntity, TField>> field, IEnumerable<TField> fieldData, string empresaReferencia);

        TEntity GetOneBy<TField>(Expression<System.Func<TEntity, TField>> field, TField fieldData, IUsuarioIdentity usuarioIdentity);

        TEntity GetOneBy<TField>(Expression<System.Func<TEntity, TField>> field, TField fieldData, string empresaReferencia);
    }
}
