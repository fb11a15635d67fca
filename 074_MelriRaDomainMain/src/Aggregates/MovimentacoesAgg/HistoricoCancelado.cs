/*
 * Extends Historico with the data kept for a cancellation: a protocol number, an authorization
 * date, and two XML strings exposed as XmlEnvio and Xml.
 */
using System;

using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Events;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoCancelado : Historico
    {
        private string _numeroProtocolo;
        private DateTime _dataAutorizacao;
        private string _xmlEnvio;
        private string _xml;

        public virtual string NumeroProtocolo { get => _numeroProtocolo; protected set => _numeroProtocolo = value; }
        public virtual DateTime DataAutorizacao { get => _dataAutorizacao; protected set => _dataAutorizacao = value; }
        public virtual string XmlEnvio { get => _xmlEnvio; protected set => _xmlEnvio = value; }
        public virtual string Xml { get => _xml; protected set => _xml = value; }

        /// <summary>
        /// The setters are protected, so outside code can only read these values, and this
        /// constructor leaves them at their defaults.
        /// </summary>
        public HistoricoCancelado()
        {
            EntityCreate(this);
        }
    }
}
