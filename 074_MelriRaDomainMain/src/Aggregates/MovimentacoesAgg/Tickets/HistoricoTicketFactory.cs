namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    /// <summary>
    ///     Factory for HistoricoTickets
    /// </summary>
    public class HistoricoTicketFactory
    {
        /// <summary>
        /// All three fields start null and are passed to HistoricoTicket as they stand, so Criar
        /// fails validation unless the situation and a non-empty note were set first.
        /// </summary>
        private string observacao;
        private string nomeUsuario;
        private Infrastructure.Crosscutting.Model.Tickets.SituacaoTicket situacaoTicket;

        #region Public Methods and Operators

        /// <summary>
        /// The setar situação ticket.
        /// </summary>
        /// <param name="situacaoTicket">
        /// The situacao ticket.
        /// </param>
        /// <returns>
        /// The <see cref="HistoricoTicketFactory"/>.
        /// </returns>
        public virtual HistoricoTicketFactory SetarSituacaoTicket(int situacaoTicket)
        {
            // Resolves the numeric code through SituacoesTicket.ObterPorCodigo; if that lookup
            // yields null, Criar will raise the not-null assertion.
            this.situacaoTicket = Infrastructure.Crosscutting.Model.Tickets.SituacoesTicket.ObterPorCodigo(situacaoTicket);
            return this;
        }

        /// <summary>
        /// The setar situação ticket.
        /// </summary>
        /// <param name="situacaoTicket">
        /// The situacao ticket.
        /// </param>
        /// <returns>
        /// The <see cref="HistoricoTicketFactory"/>.
        /// </returns>
        public virtual HistoricoTicketFactory SetarSituacaoTicket(Infrastructure.Crosscutting.Model.Tickets.SituacaoTicket situacaoTicket)
        {
            this.situacaoTicket = situacaoTicket;
            return this;
        }

        /// <summary>
        /// The setar nome Usuario.
        /// </summary>
        /// <param name="nomeUsuario">
        /// The nome Usuario.
        /// </param>
        /// <returns>
        /// The <see cref="HistoricoTicketFactory"/>.
        /// </returns>
        public virtual HistoricoTicketFactory SetarNomeUsuario(string nomeUsuario)
        {
            // The name is optional; leaving it null gives a history entry whose NomeUsuario keeps
            // its default.
            this.nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// The setar observação.
        /// </summary>
        /// <param name="observacao">
        /// The observacao.
        /// </param>
        /// <returns>
        /// The <see cref="HistoricoTicketFactory"/>.
        /// </returns>
        public virtual HistoricoTicketFactory SetarObservacao(string observacao)
        {
            this.observacao = observacao;
            return this;
        }

        /// <summary>
        /// The criar.
        /// </summary>
        /// <returns>
        /// The <see cref="HistoricoTicket"/>.
        /// </returns>
        public virtual HistoricoTicket Criar()
        {
            // Each call builds a new entry from the current fields, so one factory can create
            // several entries, each stamped with its own time.
            return new HistoricoTicket(this.situacaoTicket, this.nomeUsuario, this.observacao);
        }

        #endregion
    }
}
