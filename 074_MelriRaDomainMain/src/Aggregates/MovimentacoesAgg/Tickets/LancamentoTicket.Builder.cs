/*
 * Fluent builder that keeps the four posting values in fields. Each setter returns the same
 * factory for chaining, and Criar passes the values to the validating LancamentoTicket
 * constructor. The factory can be reused: each Criar call gives a new object with the current
 * values and its own timestamp.
 */
using MelriRa.Infrastructure.Crosscutting.Model.Tickets;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    public class LancamentoTicketFactory
    {
        private string _nomeUsuario;
        private SituacaoLancamentoTicket _situacaoLancamentoTicket;
        private string _observacao;
        private string _referenciaTicketGerado;

        public virtual LancamentoTicketFactory SetarSituacaoLancamentoTicket(int situacaoLancamentoTicket)
        {
            // The code is mapped through SituacoesLancamentoTicket.ObterPorCodigo. A later call to
            // either overload replaces the result.
            _situacaoLancamentoTicket = SituacoesLancamentoTicket.ObterPorCodigo(situacaoLancamentoTicket);
            return this;
        }

        public virtual LancamentoTicketFactory SetarSituacaoLancamentoTicket(SituacaoLancamentoTicket situacaoLancamentoTicket)
        {
            _situacaoLancamentoTicket = situacaoLancamentoTicket;
            return this;
        }

        public virtual LancamentoTicketFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        public virtual LancamentoTicketFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        public virtual LancamentoTicketFactory SetarReferenciaTicketGerado(string referenciaTicketGerado)
        {
            _referenciaTicketGerado = referenciaTicketGerado;
            return this;
        }

        /// <summary>
        /// If no situation was set, the constructor's not-null assertion fails here rather than in
        /// the setters.
        /// </summary>
        public virtual LancamentoTicket Criar()
        {
            return new LancamentoTicket(_situacaoLancamentoTicket,
                                        _nomeUsuario,
                                        _observacao,
                                        _referenciaTicketGerado);
        }
    }
}
