/*
 * Tracks whether one TabelaPreco record is synchronized with DigiWeb. The constructor reorders its
 * first two arguments, referencia and sincronizado, to match the base ObjetoDigiWeb constructor.
 */
using System;
#pragma warning disable 1570
#pragma warning disable 1591

namespace MelriRa.Domain.Main.Aggregates.DigiWebAgg.Movimentacoes {
    using MelriRa.Domain.Core;
    using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using MelriRa.Infrastructure.Crosscutting;
    using MongoDB.Bson;
    
    public class TabelaPrecoSincronizacao : ObjetoDigiWeb {
        
        #region Construtores
        
        /// <summary>
        /// Without explicit values, versao is a zero TimeSpan and id is default(ObjectId).
        /// </summary>
        public TabelaPrecoSincronizacao(ObjectId referencia, bool sincronizado, TimeSpan versao = new TimeSpan(), ObjectId id = default(ObjectId)) : base(sincronizado, referencia, versao, id){
        }
        
        
        public TabelaPrecoSincronizacao()
        {
        }
        #endregion
    }
}
