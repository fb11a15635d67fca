using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;


namespace MelriRa.Infrastructure.Data.Core
{
    /// <summary>
    /// Classe auxiliar para trabalhar operações de leitura em repositórios mongo utilizando empresa
    /// </summary>
    /// <typeparam name="TEntity"></typeparam>
    public class RepositoryEmpresaRead<TEntity> : RepositoryRead<TEntity>, IRepositoryEmpresaRead<TEntity>
        where TEntity : class, IEntity<ObjectId>, IEntityEmpresa
    {
        /// <summary>
        /// Retorna uma listagem de entidades de acordo com o IN do campo
        /// </summary>
        /// <typeparam name="TField"></typeparam>
        /// <param name="field">Campo da entidade para comparar</param>
        /// <param name="fieldData">Dados para comparar com o campo</param>
        /// <param name="usuarioIdentity">Contexto de identidade por empresa</param>
        /// <returns></returns>
        public virtual IEnumerable<TEntity> GetIn<TField>(Expression<System.Func<TEntity, TField>> field, IEnumerable<TField> fieldData, IUsuarioIdentity usuarioIdentity)
        {
            // The company filter is always combined with the caller's filter, so results never
            // cross companies. ObjectId.Parse throws when IdEmpresa is not a valid ObjectId
            // string.
            var filter1 = Builders<TEntity>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            // An empty fieldData gives $in with an empty array, which matches nothing and returns
            // an empty list.
            var filter2 = Builders<TEntity>.Filter.In(field, fieldData);
            var combinedFilter = Builders<TEntity>.Filter.And(filter1, filter2);
            return Collection.Find(combinedFilter).ToList();
        }

        /// <summary>
        /// Retorna uma listagem de entidades de acordo com o IN do campo, filtrando pela empresa informada
        /// </summary>
        /// <typeparam name="TField"></typeparam>
        /// <param name="field">Campo da entidade para comparar</param>
        /// <param name="fieldData">Dados para comparar com o campo</param>
        /// <param name="empresaReferencia">Id da empresa</param>
        /// <returns></returns>
        public virtual IEnumerable<TEntity> GetIn<TField>(Expression<System.Func<TEntity, TField>> field, IEnumerable<TField> fieldData, string empresaReferencia)
        {
            // Same as the identity overload, but the company Id comes from the caller. An invalid
            // string makes ObjectId.Parse throw before any query runs.
            var filter1 = Builders<TEntity>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(empresaReferencia));
            var filter2 = Builders<TEntity>.Filter.In(field, fieldData);
            var combinedFilter = Builders<TEntity>.Filter.And(filter1, filter2);
            return Collection.Find(combinedFilter).ToList();
        }

        /// <summary>
        /// Retorna o primeiro resultado do campo informado
        /// </summary>
        /// <param name="field"></param>
        /// <param name="fieldData"></param>
        /// <param name="usuarioIdentity"></param>
        /// <returns></returns>
        public virtual TEntity GetOneBy<TField>(Expression<System.Func<TEntity, TField>> field, TField fieldData, IUsuarioIdentity usuarioIdentity)
        {
            var filter1 = Builders<TEntity>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var filter2 = Builders<TEntity>.Filter.Eq(field, fieldData);
            var combinedFilter = Builders<TEntity>.Filter.And(filter1, filter2);
            // Returns null when nothing matches. No sort is applied, so when several documents
            // match, which one comes back is not defined.
            return Collection.Find(combinedFilter).FirstOrDefault();
        }

        /// <summary>
        /// Retorna o primeiro resultado do campo informado
        /// </summary>
        /// <param name="field"></param>
        /// <param name="fieldData"></param>
        /// <param name="empresaReferencia"></param>
        /// <returns></returns>
        public virtual TEntity GetOneBy<TField>(Expression<System.Func<TEntity, TField>> field, TField fieldData, string empresaReferencia)
        {
            // The company filter always applies, so a matching document from another company is
            // never returned.
            var filter1 = Builders<TEntity>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(empresaReferencia));
            var filter2 = Builders<TEntity>.Filter.Eq(field, fieldData);
            var combinedFilter = Builders<TEntity>.Filter.And(filter1, filter2);
            return Collection.Find(combinedFilter).FirstOrDefault();
        }
    }
}
