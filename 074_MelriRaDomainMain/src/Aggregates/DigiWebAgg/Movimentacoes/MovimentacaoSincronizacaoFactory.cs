/*
 * Creates MovimentacaoSincronizacao instances fluently. SetarMovimentacaoId returns the same
 * factory so calls can chain, and Criar pairs the stored id with the base factory's Sincronizado,
 * Versao and Id.
 */
namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Movimentacoes {
    using MelriRa.Domain.Core;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    
    public class MovimentacaoSincronizacaoFactory : ObjetoDigiWebFactory<MovimentacaoSincronizacaoFactory>{

        #region Propriedades

        /// <summary>
        /// Becomes the referencia of the created object, and stays default(ObjectId) until
        /// SetarMovimentacaoId runs.
        /// </summary>
        private ObjectId _movimentacaoId;

        #endregion

        #region Métodos
        
        public virtual MovimentacaoSincronizacaoFactory SetarMovimentacaoId(ObjectId movimentacaoId)
        {
            _movimentacaoId = movimentacaoId;
            return this;
        }

        /// <summary>
        /// Leaves the factory's state untouched, so the same factory can create several equal
        /// instances.
        /// </summary>
        public virtual MovimentacaoSincronizacao Criar()
        {
            return new MovimentacaoSincronizacao(_movimentacaoId, Sincronizado, Versao, Id); 
        }
        
        #endregion 
    }
}
