/*
 * Models a manually issued ticket that keeps a list of entries for issuance, use and use
 * cancellation, and derives its counts and validity from them. AdicionarLancamento copies only
 * entries of those three situations into the list. AdicionarLancamentos appends entries as given.
 * QuantidadeUso and LimiteUtilizacao together decide Valido, on top of the base ticket's own
 * checks.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Tickets;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    public class TicketManual : Ticket
    {
        private List<LancamentoTicket> _lancamentos;
        private Detalhe _detalhe;
        /// <summary>
        /// Maximum net uses allowed; zero means no limit, as Valido shows.
        /// </summary>
        private int _limiteUtilizacao;

        //Propriedades para relacionamentos

        public virtual Detalhe Detalhe
        {
            get { return _detalhe; }
            protected set { _detalhe = value; }
        }

        public virtual int LimiteUtilizacao
        {
            get { return _limiteUtilizacao; }
            protected set { _limiteUtilizacao = value; }
        }

        //Propriedades calculadas
        public virtual int QuantidadeEmissao
        {
            get { return Lancamentos?.Count(x => HelperObject.Is<Emissao>(x.SituacaoLancamentoTicket)) ?? 0; }
        }

        public virtual int QuantidadeUso
        {
            get
            {
                // Net uses: cancellations offset uses, so 3 uses and 1 cancellation give 2.
                return (Lancamentos?.Count(x => HelperObject.Is<Uso>(x.SituacaoLancamentoTicket)) ?? 0) -
                       (Lancamentos?.Count(x => HelperObject.Is<CancelamentoDeUso>(x.SituacaoLancamentoTicket)) ?? 0);
            }
        }

        public virtual IEnumerable<LancamentoTicket> Lancamentos
        {
            // Every read returns a fresh sequence sorted by DataHora, not the stored insertion
            // order.
            get { return _lancamentos.OrderBy(x => x.DataHora); }
            // The incoming sequence is materialized into a new list that later additions append
            // to.
            protected set { _lancamentos = value.ToList(); }
        }

        /// <summary>
        /// Each helper checks its own situation type, so an entry whose situation is none of the
        /// three adds nothing.
        /// </summary>
        public virtual void AdicionarLancamento(LancamentoTicket lancamento)
        {
        	AdicionarLancamentoEmissao(lancamento);
        	AdicionarLancamentoUso(lancamento);
        	AdicionarLancamentoCancelamentoDeUso(lancamento);
        }
        
		private void AdicionarLancamentoEmissao(LancamentoTicket lancamento)
		{
			if (HelperObject.Is<Emissao>(lancamento.SituacaoLancamentoTicket))
				CriarLancamento(
					lancamento.SituacaoLancamentoTicket, lancamento.NomeUsuario, lancamento.Observacao,
					lancamento.ReferenciaTicketGerado);
		}
		
		private void CriarLancamento(SituacaoLancamentoTicket situacaoLancamentoTicket,
			string  nomeUsuario,
			string  observacao,
			string  referenciaTicketGerado)
        {
            // A new entry is built from the incoming entry's situation, user name, note and
            // generated-ticket reference; the passed instance itself is not stored.
            var lancamentoTicket = FluentFactory<LancamentoTicketFactory>.Init()
                .SetarSituacaoLancamentoTicket(situacaoLancamentoTicket)
                .SetarNomeUsuario(nomeUsuario)
                .SetarObservacao(observacao)
                .SetarReferenciaTicketGerado(referenciaTicketGerado)
                .Criar();

            _lancamentos.Add(lancamentoTicket);
        }
		
		private void AdicionarLancamentoUso(LancamentoTicket lancamento)
		{
			if (HelperObject.Is<Uso>(lancamento.SituacaoLancamentoTicket))
				CriarLancamento(
					lancamento.SituacaoLancamentoTicket, lancamento.NomeUsuario, lancamento.Observacao,
					lancamento.ReferenciaTicketGerado);
		}
		
		private void AdicionarLancamentoCancelamentoDeUso(LancamentoTicket lancamento)
		{
			if (HelperObject.Is<CancelamentoDeUso>(lancamento.SituacaoLancamentoTicket))
				CriarLancamento(
					lancamento.SituacaoLancamentoTicket, lancamento.NomeUsuario, lancamento.Observacao,
					lancamento.ReferenciaTicketGerado);
		}

		protected override void Utilizar(HistoricoTicket historico)
        {
        	
            if (!HelperObject.Is<Utilizado>(historico.SituacaoTicket))
                return;

            // Any earlier Utilizado history blocks a second one, so the base handling runs at most
            // once per ticket.
            if (System.Linq.Enumerable.LastOrDefault(Historicos, x => HelperObject.Is<Utilizado>(x.SituacaoTicket)) != null)
                return;

            base.Utilizar(historico);
        }

        public virtual void AdicionarLancamentos(IEnumerable<LancamentoTicket> lancamentos)
        {
            // Unlike AdicionarLancamento, entries are added as given, without the situation filter
            // or rebuilding.
            _lancamentos.AddRange(lancamentos);
        }

        //Validações
        public override bool Valido
        {
            // With limit 5, four net uses stay valid and five do not; a zero limit skips the count
            // check.
            get { return base.Valido && (QuantidadeUso < LimiteUtilizacao || LimiteUtilizacao == 0); }
        }
    }
}
