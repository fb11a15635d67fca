/*
 * Holds the DigiWeb synchronization state of one CentroCusto record. The constructor takes the
 * referenced id first and the synchronized flag second, then passes them to ObjetoDigiWeb in the
 * reverse order that the base constructor expects.
 */
using System;
#pragma warning disable 1570
#pragma warning disable 1591

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros {
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Crosscutting;
    using MongoDB.Bson;
    
    public class CentroCustoSincronizacao : ObjetoDigiWeb {
        
        #region Construtores
        
        /// <summary>
        /// When omitted, versao becomes a zero TimeSpan and id becomes default(ObjectId).
        /// </summary>
        public CentroCustoSincronizacao(ObjectId referencia, bool sincronizado, TimeSpan versao = new TimeSpan(), ObjectId id = default(ObjectId)) : base(sincronizado, referencia, versao, id){
        }
        
        
        public CentroCustoSincronizacao()
        {
        }
        #endregion
    }
}
