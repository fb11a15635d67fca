/*
 * Records one step in a transaction's history: the constructor checks the situation and
 * observation, then stores them with the user name and stamps the current local time.
 * SetarDataHora can later replace that time.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes
{
    using MelriRa.Infrastructure.Crosscutting.Model.Transacoes;
    using System;
    using System.Runtime.CompilerServices;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Domain.Main.Resources;

    public class HistoricoTransacao
    {
        /// <summary>
        /// Leaves every property at its default and runs none of the checks, so an instance built
        /// this way may have no situation and no observation.
        /// </summary>
        public HistoricoTransacao()
        {
        }

        public HistoricoTransacao(SituacaoTransacao situacaoTransacao, string nomeUsuario, string observacao)
        {
            AssertionConcern.AssertArgumentNotNull(situacaoTransacao, string.Format(Messages.exception_NaoPodeSerNulo, "situacaoTransacao", this.GetType().Name));
            // The observation must be at least one character long, so an empty string is rejected.
            // The user name gets no check at all.
            AssertionConcern.AssertArgumentLength(observacao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "observacao", this.GetType().Name));
            this.SituacaoTransacao = situacaoTransacao;
            this.NomeUsuario = nomeUsuario;
            this.Observacao = observacao;
            // The stamp uses the machine's local clock, not UTC.
            this.DataHora = DateTime.Now;
        }

        public virtual SituacaoTransacao SituacaoTransacao { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDataHora(DateTime dataHora)
        {
            this.DataHora = dataHora;
        }
    }
}
