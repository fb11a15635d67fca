/*
 * Extends the history entry with a status code and a protocol, and derives the situation from that
 * code instead of taking it from the caller.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes
{
    public partial class HistoricoInutilizacaoProcessado : HistoricoInutilizacao
    {
        private int _codigoStatus;
        private string _protocolo;

        /// <summary>
        /// Only a code of exactly 102 yields Concluida, and any other value, such as 0 or 101,
        /// yields Rejeitada. The raw code is kept as well.
        /// </summary>
        public static HistoricoInutilizacaoProcessado Criar(string nomeUsuario, int codigoStatus, string motivo, string protocolo, DateTime dataHora)
        {
            return new HistoricoInutilizacaoProcessado(nomeUsuario, codigoStatus == 102 ? SituacaoInutilizacao.Concluida : SituacaoInutilizacao.Rejeitada, codigoStatus, motivo, protocolo, dataHora);
        }

        public virtual int CodigoStatus
        {
            get { return _codigoStatus; }
            protected set { _codigoStatus = value; }
        }

        public virtual string Protocolo
        {
            get { return _protocolo; }
            protected set { _protocolo = value; }
        }

        public HistoricoInutilizacaoProcessado()
            : base()
        {
        }
    }
}
