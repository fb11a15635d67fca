/*
 * One entry in a transaction's history: a status, a user name, a note and a timestamp. The
 * validating constructor stamps the local time, and SetarDataHora can replace that timestamp
 * afterwards.
 */
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Model.Transacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoTransacao
    {
        public HistoricoTransacao(
            SituacaoTransacao situacaoTransacao,
            string nomeUsuario,
            string observacao)
        {
            // The status must not be null and the note must be at least one character long. The
            // user name is not checked.
            AssertionConcern.AssertArgumentNotNull(situacaoTransacao,
                string.Format(Messages.exception_NaoPodeSerNulo, "situacaoTransacao", GetType().Name));

            AssertionConcern.AssertArgumentLength(observacao, 1,int.MaxValue
                ,string.Format(Messages.exception_Invalido, "observacao", GetType().Name));

            SituacaoTransacao = situacaoTransacao;
            NomeUsuario = nomeUsuario;
            Observacao = observacao;
            // DateTime.Now is local time, not UTC.
            DataHora = DateTime.Now;
        }

        public virtual SituacaoTransacao SituacaoTransacao { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }

        public virtual void SetarDataHora(DateTime dataHora)
        {
            DataHora = dataHora;
        }

        /// <summary>
        /// This constructor leaves every property at its default and runs none of the checks above.
        /// </summary>
        public HistoricoTransacao()
        { }
    }
}
