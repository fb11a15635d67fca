/*
 * Records one history entry of an inutilização: who acted, the resulting SituacaoInutilizacao, the
 * reason and when. Instances come from Criar or the parameterless constructor. The setters are
 * protected, so after construction only this class or its subclasses can change the values.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes
{
    public class HistoricoInutilizacao
    {
        private SituacaoInutilizacao _situacao;
        private DateTime _dataHora;
        private string _nomeUsuario;
        private string _motivo;

        /// <summary>
        /// Assigns the arguments as given, with no checks, so a null name or reason is stored as
        /// null.
        /// </summary>
        protected HistoricoInutilizacao(string nomeUsuario, SituacaoInutilizacao situacao, string motivo, DateTime dataHora)
        {
            NomeUsuario = nomeUsuario;
            Situacao = situacao;
            DataHora = dataHora;
            Motivo = motivo;
        }

        public static HistoricoInutilizacao Criar(string nomeUsuario, SituacaoInutilizacao situacao, string motivo, DateTime dataHora)
        {
            return new HistoricoInutilizacao(nomeUsuario, situacao, motivo, dataHora);
        }

        public virtual SituacaoInutilizacao Situacao
        {
            get { return _situacao; }
            protected set { _situacao = value; }
        }

        public virtual DateTime DataHora
        {
            get { return _dataHora; }
            protected set { _dataHora = value; }
        }

        public virtual string NomeUsuario
        {
            get { return _nomeUsuario; }
            protected set { _nomeUsuario = value; }
        }

        public virtual string Motivo
        {
            get { return _motivo; }
            protected set { _motivo = value; }
        }

        /// <summary>
        /// Leaves every field at its default: null strings, DateTime.MinValue and the enum's zero
        /// value.
        /// </summary>
        public HistoricoInutilizacao()
        {
        }
    }
}
