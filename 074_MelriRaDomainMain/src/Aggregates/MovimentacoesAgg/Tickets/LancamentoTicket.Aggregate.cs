/*
 * Records one ticket posting: a required situation plus optional user name, note and
 * generated-ticket reference, stamped with the local time when it is built. Protected setters
 * leave the constructor as the only public way to set values.
 */
using MelriRa.Infrastructure.Crosscutting.Model.Tickets;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    public class LancamentoTicket
    {
        public LancamentoTicket(SituacaoLancamentoTicket situacaoLancamentoTicket,
                          string nomeUsuario,
                          string observacao,
                          string referenciaTicketGerado)
        {
            #region Validations
            // Only the situation is checked, so user name, note and reference may be null. The
            // message names the parameter and the runtime type.
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentNotNull(situacaoLancamentoTicket, string.Format(MelriRa.Domain.Main.Resources.Messages.exception_NaoPodeSerNulo, "situacaoLancamentoTicket", this.GetType().Name));
            #endregion Validations

			this.SituacaoLancamentoTicket = situacaoLancamentoTicket;
			this.NomeUsuario = nomeUsuario;
			this.Observacao = observacao;
			this.ReferenciaTicketGerado = referenciaTicketGerado;
			// Local time at construction, so two postings built from the same values still differ
			// here.
			this.DataHora = DateTime.Now;
		}

        public virtual SituacaoLancamentoTicket SituacaoLancamentoTicket { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        public virtual string ReferenciaTicketGerado { get; protected set; }

        /// <summary>
        /// Skips validation and leaves DataHora at DateTime.MinValue and the other properties null.
        /// </summary>
        public LancamentoTicket()
        {
		}
	}
}
