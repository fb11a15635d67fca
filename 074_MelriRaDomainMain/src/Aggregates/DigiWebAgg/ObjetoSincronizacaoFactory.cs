/*
 * Fluent builder for ObjetoSincronizacao: a caller sets the flag and the object id, then calls
 * Criar. The object id becomes the new object's reference.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg
{
    public class ObjetoSincronizacaoFactory : ObjetoDigiWebFactory<ObjetoSincronizacaoFactory>
    {
        /// <summary>
        /// Stays default until SetarObjetoId is called. Criar passes it as the reference, so the
        /// constructor check applies to it.
        /// </summary>
        private ObjectId _objetoId;

        #region Setar

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacaoFactory SetarObjetoId(ObjectId objetoId)
        {
            _objetoId = objetoId;
            return this;
        }

        #endregion

        #region Factory Method

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoSincronizacao Criar()
        {
            // No id is passed, so the constructor's default ObjectId is used for the new object.
            return new ObjetoSincronizacao(Sincronizado, _objetoId, Versao);
        }

        #endregion
    }
}
