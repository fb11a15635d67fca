/*
 * Records one status entry for a movement: its situation, the user's name, a note, a timestamp and
 * a correct access key. The parameterized constructor checks its inputs through AssertionConcern
 * and stamps the time. SetarDataHora can replace that time afterwards. Every property is virtual
 * with a protected setter, so values change only through the constructors, SetarDataHora or
 * subclasses.
 */
using MelriRa.Domain.Core;
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class Historico
    {
        #region Propriedades
        public virtual SituacaoMovimentacao SituacaoMovimentacao { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        public virtual string Observacao { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        public virtual string ChaveAcessoCorreta { get; protected set; }
        #endregion

        #region Constructors
        public Historico() { }

        /// <summary>
        /// nomeUsuario and observacao must each be at least one character long. chaveAcessoCorreta
        /// is not checked, so it may be null or empty.
        /// </summary>
        public Historico(SituacaoMovimentacao situacaoMovimentacao, string nomeUsuario, string observacao, string chaveAcessoCorreta)
        {
            AssertionConcern.AssertArgumentNotNull(situacaoMovimentacao, String.Format(Messages.exception_NaoPodeSerNulo, "situacaoMovimentacao", GetType().Name));
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "nomeUsuario", GetType().Name));
            AssertionConcern.AssertArgumentLength(observacao, 1, Int32.MaxValue, String.Format(Messages.exception_Invalido, "observacao", GetType().Name));

            SituacaoMovimentacao = situacaoMovimentacao;
            NomeUsuario = nomeUsuario;
            Observacao = observacao;
            // DateTime.Now gives local time, not UTC.
            DataHora = DateTime.Now;
            ChaveAcessoCorreta = chaveAcessoCorreta;
        }
        #endregion

        #region Metodos

        public virtual void SetarDataHora(DateTime dataHora)
        {
            DataHora = dataHora;
        }
        #endregion
    }
}
