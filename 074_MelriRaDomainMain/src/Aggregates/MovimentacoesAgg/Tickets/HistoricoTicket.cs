using System;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    /// <summary>
    /// Representa o histórico do ticket
    /// </summary>
    public class HistoricoTicket
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoTicket"/> class.
        /// </summary>
        public HistoricoTicket()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HistoricoTicket"/> class.
        /// </summary>
        /// <param name="situacaoTicket">
        /// The situacao ticket.
        /// </param>
        /// <param name="nomeUsuario">
        /// The usuario.
        /// </param>
        /// <param name="observacao">
        /// The observacao.
        /// </param>
        public HistoricoTicket(Infrastructure.Crosscutting.Model.Tickets.SituacaoTicket situacaoTicket, string nomeUsuario, string observacao)
            : this()
        {
            // Rejects a null situation before any field is set, so a failed assertion leaves no
            // partly filled history entry.
            AssertionConcern.AssertArgumentNotNull(situacaoTicket, string.Format(Resources.Messages.exception_NaoPodeSerNulo, "situacaoTicket", this.GetType().Name));
            // Observacao must hold at least one character; with a maximum of int.MaxValue, only
            // null or empty notes are rejected.
            AssertionConcern.AssertArgumentLength(
                observacao,
                1,
                int.MaxValue, 
                string.Format(Resources.Messages.exception_Invalido, "observacao", this.GetType().Name));

            this.SituacaoTicket = situacaoTicket;

            // When nomeUsuario is null the property is left at its default, so a null name never
            // overwrites a value set earlier.
            if (nomeUsuario != null)
            {
                this.NomeUsuario = nomeUsuario;
            }

            this.Observacao = observacao;
            // Stamped with local time at construction; SetarDataHora can replace it afterwards.
            this.DataHora = DateTime.Now;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Obtém a situação do ticket
        /// </summary>
        public virtual Infrastructure.Crosscutting.Model.Tickets.SituacaoTicket SituacaoTicket { get; protected set; }

        /// <summary>
        /// Obtém o nome do usuário que atualiza o histórico
        /// </summary>
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// Obtém a observação
        /// </summary>
        public virtual string Observacao { get; protected set; }

        /// <summary>
        /// Obtém DataHora do histórico
        /// </summary>
        public virtual DateTime DataHora { get; protected set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The setar data hora.
        /// </summary>
        /// <param name="dataHora">
        /// The data hora.
        /// </param>
        public virtual void SetarDataHora(DateTime dataHora)
        {
            // Overwrites the construction time without any check, so any DateTime, including a
            // past or future one, is accepted.
            this.DataHora = dataHora;
        }

        #endregion
    }
}
