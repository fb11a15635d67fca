/*
 * Fluent builder for EmpresaSincronizacao. It collects a company id and a matriz flag, and then
 * Criar combines them with the inherited synchronized flag, Versao and Id.
 */
using MongoDB.Bson;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas
{
    public class EmpresaSincronizacaoFactory : ObjetoDigiWebFactory<EmpresaSincronizacaoFactory>
    {
        #region Campos

        /// <summary>
        /// Passed to the constructor first, ahead of the matriz flag.
        /// </summary>
        private ObjectId _empresaId;
        /// <summary>
        /// Defaults to false if SetarIsMatriz is never called.
        /// </summary>
        private bool _isMatriz;

        #endregion

        #region Setar

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EmpresaSincronizacaoFactory SetarEmpresaId(ObjectId empresaId)
        {
            _empresaId = empresaId;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EmpresaSincronizacaoFactory SetarIsMatriz(bool isMatriz)
        {
            _isMatriz = isMatriz;
            return this;
        }

        #endregion

        #region Factory Method

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual EmpresaSincronizacao Criar()
        {
            // The argument order is company id, matriz flag, synchronized flag, version, id. The
            // values are read when Criar runs, so setters called later do not change objects
            // already built.
            return new EmpresaSincronizacao(_empresaId, _isMatriz, Sincronizado, Versao, Id);
        }

        #endregion
    }
}
