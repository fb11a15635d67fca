/*
 * Fluent builder for TabelaPrecoSincronizacao. SetarTabelaPrecoId records the referenced id and
 * returns this, and Criar then uses that id with the Sincronizado, Versao and Id held by
 * ObjetoDigiWebFactory.
 */
namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Movimentacoes {
    using MelriRa.Domain.Core;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    
    public class TabelaPrecoSincronizacaoFactory : ObjetoDigiWebFactory<TabelaPrecoSincronizacaoFactory>{

        #region Propriedades

        /// <summary>
        /// Passed to the constructor as referencia, and holds default(ObjectId) if never set.
        /// </summary>
        private ObjectId _tabelaPrecoId;

        #endregion

        #region Métodos
        
        public virtual TabelaPrecoSincronizacaoFactory SetarTabelaPrecoId(ObjectId tabelaPrecoId)
        {
            _tabelaPrecoId = tabelaPrecoId;
            return this;
        }

        /// <summary>
        /// Reads fields without clearing them, so later calls reuse the same values.
        /// </summary>
        public virtual TabelaPrecoSincronizacao Criar()
        {
            return new TabelaPrecoSincronizacao(_tabelaPrecoId, Sincronizado, Versao, Id); 
        }
        
        #endregion 
    }
}
