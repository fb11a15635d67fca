/*
 * Holds the DigiWeb synchronization state of one Movimentacao. The referenced id and the
 * synchronized flag arrive in that order and are swapped when passed to the ObjetoDigiWeb
 * constructor.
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
    
    public class MovimentacaoSincronizacao : ObjetoDigiWeb {

        #region Construtores

        /// <summary>
        /// An omitted versao defaults to a zero TimeSpan and an omitted id to default(ObjectId).
        /// </summary>
        public MovimentacaoSincronizacao(ObjectId referencia, bool sincronizado, TimeSpan versao = new TimeSpan(), ObjectId id = default(ObjectId)) : base(sincronizado, referencia, versao, id){
        }

        public MovimentacaoSincronizacao()
        {
        }
        #endregion
    }
}
