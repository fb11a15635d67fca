/*
 * Records, for each AmbienteReferencia and day, a time up to which closing is overridden. Records
 * are stored in the SobreposicoesFechamento collection and indexed by AmbienteReferencia. After
 * construction only SobreporFechamentoAte can change, through AtualizarFechamento.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras
{
    [CollectionName("SobreposicoesFechamento")]
    public class SobreposicaoFechamento : Entity
    {
        public SobreposicaoFechamento(
            ObjectId ambienteReferencia,
            DateTime data,
            DateTime sobreporFechamentoAte,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId()) :

            base(ativo, versao, id)
        {
            this.AmbienteReferencia = ambienteReferencia;
            // .Date drops the time of day, so a value at 14:30 is stored as 00:00 of the same day,
            // while SobreporFechamentoAte keeps its full time.
            this.Data = data.Date;
            this.SobreporFechamentoAte = sobreporFechamentoAte;
        }


        [Index("AmbienteReferencia")]
        public virtual ObjectId AmbienteReferencia { get; protected set; }

        public virtual DateTime Data { get; protected set; }

        public virtual DateTime SobreporFechamentoAte { get; protected set; }




        /// <summary>
        /// Replaces the override time with no validation and returns this instance so the call can
        /// be chained.
        /// </summary>
        public virtual SobreposicaoFechamento AtualizarFechamento(DateTime sobreporFechamentoAte)
        {
            this.SobreporFechamentoAte = sobreporFechamentoAte;

            return this;
        }

        #region Construtores para uso do mongo
        /// <summary>
        /// Constructor utilizado pelo MongoDB 
        /// </summary>
        private SobreposicaoFechamento() : base() { }
        #endregion
    }
}
