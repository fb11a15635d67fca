/*
 * Builds CentroCustoSincronizacao objects through chained calls. SetarCentroCustoId stores the
 * referenced id, and Criar combines it with the Sincronizado, Versao and Id values from the base
 * factory.
 */
namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros {
    using MelriRa.Domain.Core;
    using MongoDB.Bson;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    
    public class CentroCustoSincronizacaoFactory : ObjetoDigiWebFactory<CentroCustoSincronizacaoFactory>{

        #region Propriedades

        /// <summary>
        /// Remains default(ObjectId) if SetarCentroCustoId is never called, and Criar passes it on
        /// as referencia.
        /// </summary>
        private ObjectId _centroCustoId;

        #endregion

        #region Métodos
        
        public virtual CentroCustoSincronizacaoFactory SetarCentroCustoId(ObjectId centroCustoId)
        {
            _centroCustoId = centroCustoId;
            return this;
        }

        /// <summary>
        /// Only reads stored state, so repeated calls yield new instances with the same values.
        /// </summary>
        public virtual CentroCustoSincronizacao Criar()
        {
            return new CentroCustoSincronizacao(_centroCustoId, Sincronizado, Versao, Id); 
        }
        
        #endregion 
    }
}
