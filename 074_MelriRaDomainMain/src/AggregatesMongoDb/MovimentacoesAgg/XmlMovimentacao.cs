/*
 * Stores the raw XML of a fiscal movement as a document-database entity, keyed for lookup by its
 * access key. It records when the XML was stored, its movement type and whether it is a
 * cancellation event. A record starts as not cancelled and can only be switched to cancelled
 * later. XmlMovimentacaoFactory builds these records.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.AggregatesMongoDb.MovimentacoesAgg
{
    [CollectionName("XmlMovimentacoes")]
    public class XmlMovimentacao : EntityBase
    {
        #region Propriedades
        public virtual DateTime Data { get; protected set; }

        /// <summary>
        /// Indexes ChaveAcesso because records are looked up by access key.
        /// </summary>
        [Index(nameof(ChaveAcesso))]
        public virtual string ChaveAcesso { get; protected set; }

        public virtual string Xml { get; protected set; }

        public virtual TipoMovimentacao TipoMovimentacao { get; protected set; }

        public virtual bool EventoCancelamento { get; protected set; }

        public virtual bool Cancelada { get; protected set; }
        #endregion

        #region Construtores
        public XmlMovimentacao()
        {
            
        }

        /// <summary>
        /// Cancelada is not a parameter and so always starts false. When no id is passed, the
        /// default ObjectId is handed to the base entity.
        /// </summary>
        public XmlMovimentacao(DateTime data, string chaveAcesso, string xml, TipoMovimentacao tipoMovimentacao, bool eventoCancelamento, MongoDB.Bson.ObjectId id = default(MongoDB.Bson.ObjectId)) : base(id)
        {
            Data = data;
            ChaveAcesso = chaveAcesso;
            Xml = xml;
            TipoMovimentacao = tipoMovimentacao;
            EventoCancelamento = eventoCancelamento;
        }
        #endregion

        /// <summary>
        /// The switch goes one way only, because no member sets Cancelada back to false.
        /// </summary>
        public virtual void SetarCancelada()
        {
            Cancelada = true;
        }
    }
}
