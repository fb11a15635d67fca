/*
 * Holds the shared state and rules for sale-type auxiliary documents on top of
 * DocumentoAuxiliarPrevisao: carrier, salesperson, price table, priority, payment plan, consumer
 * indicators and a log of returned-item histories. Status changes come in through
 * AdicionarHistorico, which runs the record through four handlers. Each handler acts only when the
 * record's situation matches its own, checks that the current Situacao allows the move, records it
 * and may raise a domain event. The stock reservation methods turn the non-cancelled product items
 * into reservation entries, and AjustarValorPagamentoRecebimento splits Total across the
 * installments.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    using Application.Main.Dto.Queries.TabelaPrecoQuery;
    using CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using CadastrosAgg.TabelasPreco;
    using Core.Events;
    using Devolucoes;
    using Entradas;
    using FinanceirosAgg.PagamentosRecebimentos;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
    using Infrastructure.Crosscutting.Model.Tributacao;
    using Infrastructure.Crosscutting.Validation;
    using Itens;
    using IndicadoresPresencaConsumidor;
    using Events.MovimentacoesEv;
    using Interfaces;
    using Resources;
    using Infrastructure.Crosscutting.Model.GruposEmpresa;
    using Infrastructure.Crosscutting.Model.ModalidadesFrete;
    using Infrastructure.Crosscutting.Model.Prioridades;
    using Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using MongoDB.Bson;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PessoasHistorico;

    public abstract class DocumentoAuxiliarVendaBase : DocumentoAuxiliarPrevisao, IMovimentacaoPagamentoRecebimento, IMovimentacaoSaidaReservaEstoque, IMovimentacaoSaida, ITipoMovimento, IMovimentacaoVendedor, IMovimentacaoTranportadora, IMovimentacaoTabelaPreco, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
	{
        /// <summary>
        /// Kept in insertion order. Readers get a copy sorted by DataHora through
        /// HistoricosDavDevolvido. The parameterless constructor leaves this field null.
        /// </summary>
        private List<HistoricoDavDevolvido> _historicosDavDevolvido;
        
        private PessoaHistorico _transportadora;
        
        private IPagamentoRecebimento _pagamentoRecebimento;
        
        private PessoaHistorico _vendedor;
        
        private TabelaPreco _tabelaPreco;
        
        private Prioridade _prioridade;
        
        private IndicadorOperacaoConsumidorFinal _indicadorOperacaoConsumidorFinal;
        /// <summary>
        /// Throws through AssertionConcern when recebimento or prioridade is null. Transportadora,
        /// vendedor and tabelaPreco are stored as given and may be null.
        /// </summary>
        protected DocumentoAuxiliarVendaBase(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa, IEnumerable<IItemDocumentoAuxiliar> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas, string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao, DateTime dataHoraPrevisao, PessoaHistorico transportadora, IPagamentoRecebimento recebimento, PessoaHistorico vendedor, TabelaPreco tabelaPreco, Prioridade prioridade, bool origemMobile, bool origemPedirMenu, IEnumerable<AuxiliaresAgg.Autorizacoes.Autorizacao> autorizacoes, string observacaoDocumentoImportado, IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal, IndicadorPresencaComprador indicadorPresencaComprador, bool ativo, TimeSpan versao, ObjectId id = default) : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas, nomeUsuario, modalidadeFrete, totalSeguro, observacao, dataHoraPrevisao, autorizacoes, observacaoDocumentoImportado, false, ativo, versao, id)
        {
            _historicosDavDevolvido = new List<HistoricoDavDevolvido>();
            
            AssertionConcern.AssertArgumentNotNull(recebimento, string.Format(Messages.exception_NaoPodeSerNulo, nameof(recebimento), GetType().Name));
            AssertionConcern.AssertArgumentNotNull(prioridade, string.Format(Messages.exception_NaoPodeSerNulo, nameof(Prioridade), GetType().Name));

            Transportadora = transportadora;
            Vendedor = vendedor;
            TabelaPreco = tabelaPreco;
            Prioridade = prioridade;
            PagamentoRecebimento = recebimento;

            // Adds each whitespace-separated word of the salesperson's name to the search
            // information. When there is no salesperson, a null array is passed.
            this.AdicionarInformacaoPesquisa(Vendedor?.Nome.Split());

            OrigemMobile = origemMobile;
            OrigemPedirMenu = origemPedirMenu;
            IndicadorOperacaoConsumidorFinal = indicadorOperacaoConsumidorFinal;
            IndicadorPresencaComprador = indicadorPresencaComprador;
        }

        /// <summary>
        /// Sets no fields. _historicosDavDevolvido stays null, so AdicionarHistoricoDavDevolvido
        /// has to create the list lazily.
        /// </summary>
        public DocumentoAuxiliarVendaBase()
        {
        }

        public virtual PessoaHistorico Transportadora
        {
            get => _transportadora;
            protected set => _transportadora = value;
        }

        public virtual IPagamentoRecebimento PagamentoRecebimento
        {
            get => _pagamentoRecebimento;
            protected set => _pagamentoRecebimento = value;
        }

        public virtual PessoaHistorico Vendedor
        {
            get => _vendedor;
            protected set => _vendedor = value;
        }

        public virtual TabelaPreco TabelaPreco
        {
            get => _tabelaPreco;
            protected set => _tabelaPreco = value;
        }

        public virtual Prioridade Prioridade
        {
            get => _prioridade;
            protected set => _prioridade = value;
        }
        public virtual IndicadorPresencaComprador IndicadorPresencaComprador { get; protected set; }
        public virtual IndicadorOperacaoConsumidorFinal IndicadorOperacaoConsumidorFinal
        {
            get => _indicadorOperacaoConsumidorFinal;
            protected set => _indicadorOperacaoConsumidorFinal = value;
        }
        /// <summary>
        /// The getter returns null while the backing list is null; otherwise it returns a freshly
        /// ordered sequence. The setter copies the input with ToList, so a null argument throws
        /// ArgumentNullException.
        /// </summary>
        public virtual IEnumerable<HistoricoDavDevolvido> HistoricosDavDevolvido
        {
            get => _historicosDavDevolvido?.OrderBy(x => x.DataHora);
            protected set => _historicosDavDevolvido = value.ToList();
        }

        /// <summary>
        /// Builds a new list on each read. Entregue allows only Inutilizado, Aguardando allows
        /// Inutilizado or Entregue, and any other status yields an empty list.
        /// </summary>
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
		{
			get
			{
				var situacoes = new List<SituacaoMovimentacao>();

				if (Situacao.Is<Entregue>())
				{
					situacoes.AddRange(new SituacaoMovimentacao[]
					{
						new Inutilizado(),
					});

					return situacoes;
				}

				if (Situacao.Is<Aguardando>())
				{
					situacoes.AddRange(new SituacaoMovimentacao[]
					{
						new Inutilizado(),
						new Entregue()
					});

					return situacoes;
				}

				return situacoes;
			}
		}

        public virtual void SetarHistoricoDavDevolvido(IEnumerable<HistoricoDavDevolvido> historicos)
		{
			HistoricosDavDevolvido = historicos;
		}
        
        /// <summary>
        /// The base records the entry first. The four handlers then run in a fixed order, and each
        /// one returns at once unless the record's situation is its own type. As a result, a given
        /// record triggers at most one of them.
        /// </summary>
        public override void AdicionarHistorico(Historico historico)
        {
            base.AdicionarHistorico(historico);

            Inutilizar(historico);
            Entregar(historico);
            Pronto(historico);
            Devolver(historico);
        }

        /// <summary>
        /// Delivery is only accepted from Aguardando. Any other status fails the assertion before
        /// anything is recorded or the event is raised.
        /// </summary>
        private void Entregar(Historico historico)
        {
            if (!historico.SituacaoMovimentacao.Is<Entregue>())
            {
                return;
            }

            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(),
                $"{GetType().Name} {Situacao.Descricao.ToLower()} não pode ser entregue.");

            AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
            DomainEvent.Raise(new EntregouDocumentoAuxiliarEvent(this));
        }

        /// <summary>
        /// Marking the document ready also requires Aguardando, but unlike delivery it raises no
        /// event.
        /// </summary>
        private void Pronto(Historico historico)
        {
            if (!historico.SituacaoMovimentacao.Is<Pronto>())
            {
                return;
            }

            AssertionConcern.AssertArgumentTrue(Situacao.Is<Aguardando>(),
                $"{GetType().Name} {Situacao.Descricao.ToLower()} não pode ser terminada.");
            
            AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
        }

        /// <summary>
        /// Unlike Entregar, this accepts any current status except Inutilizado itself. It only
        /// guards against voiding twice.
        /// </summary>
        public virtual void Inutilizar(Historico historico)
        {
            if (historico.SituacaoMovimentacao.Is<Inutilizado>())
            {
                AssertionConcern.AssertArgumentFalse(Situacao.Is<Inutilizado>(), $"{GetType().Name} {Situacao.Descricao.ToLower()} não pode ser inutilizado.");

                AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
                DomainEvent.Raise(new InutilizouDocumentoAuxiliarVendaEvent(this));
            }
        }

        /// <summary>
        /// Accepts any current status except Devolvido. It records the situation and then raises a
        /// domain event.
        /// </summary>
        public virtual void Devolver(Historico historico)
		{
			if (historico.SituacaoMovimentacao.Is<Devolvido>())
			{
				AssertionConcern.AssertArgumentFalse(Situacao.Is<Devolvido>(), $"{GetType().Name} {Situacao.Descricao.ToLower()} não pode ser devolvido.");

                AdicionarHistorico(historico.SituacaoMovimentacao, historico.NomeUsuario, historico.Observacao);
				DomainEvent.Raise(new InutilizouDocumentoAuxiliarVendaEvent(this));
			}
		}

		/// <summary>
		/// Uses C# type tests on Situacao. For Concluido, Inutilizado or Devolvido nothing is
		/// reserved. Otherwise each non-cancelled product item asks its EstoqueMovimentacao for
		/// entries, passing this document and the item. SelectMany is deferred, so those calls
		/// happen only when the caller enumerates the result.
		/// </summary>
		public virtual IEnumerable<EstoqueQuantidadeReserva> IncrementarQuantidadesReservadas()
		{
			if (Situacao is Concluido || Situacao is Inutilizado || Situacao is Devolvido)
				return Enumerable.Empty<EstoqueQuantidadeReserva>();
			
			return Itens.OfType<IItemDocumentoAuxiliarProduto>()
                .Where(x => !x.Cancelado)
				.SelectMany(item => item.EstoqueMovimentacao.IncrementarQuantidadesReservadas(this, item));
        }

		/// <summary>
		/// Mirrors IncrementarQuantidadesReservadas with the same status exclusions and
		/// cancelled-item filter, but collects decrement entries instead. It is also evaluated
		/// lazily.
		/// </summary>
		public virtual IEnumerable<EstoqueQuantidadeReserva> DecrementarQuantidadesReservadas()
		{
			if (Situacao is Concluido || Situacao is Inutilizado || Situacao is Devolvido)
				return Enumerable.Empty<EstoqueQuantidadeReserva>();
			
			return Itens.OfType<IItemDocumentoAuxiliarProduto>()
				.Where(x => !x.Cancelado)
                .SelectMany(item => item.EstoqueMovimentacao.DecrementarQuantidadesReservadas(this, item));
        }

        /// <summary>
        /// Builds the entry with the fluent builder, creates the backing list if it is still null,
        /// and appends the entry. The returned object is the same instance that was stored.
        /// </summary>
        public virtual HistoricoDavDevolvido AdicionarHistoricoDavDevolvido(DateTime data, string nomeUsuario, IEnumerable<ItemDevolvidoDav> itensDevolvidos)
		{
            var historico = HistoricoDavDevolvido.Criar()
				.ComData(data)
				.ComNomeUsuario(nomeUsuario)
				.ComItensDevolvidos(itensDevolvidos);
			
			if (_historicosDavDevolvido.IsNull()) 
				_historicosDavDevolvido = new List<HistoricoDavDevolvido>();
				
			_historicosDavDevolvido?.Add(historico);

			return historico;
		}

		/// <summary>
		/// Extends the base factory with every sale-specific value, so documents produced from it
		/// carry the same carrier, salesperson, price table, priority, payment and indicators.
		/// </summary>
		protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
		{
			return base.IniciarFactory(nomeUsuario)
				.SetarTransportadora(Transportadora)
				.SetarVendedor(Vendedor)
				.SetarTabelaPreco(TabelaPreco)
				.SetarPrioridade(Prioridade)
				.SetarPagamentoRecebimento(PagamentoRecebimento)
				.SetarIndicadorOperacaoConsumidorFinal(IndicadorOperacaoConsumidorFinal)
                .SetarIndicadorPresencaComprador(IndicadorPresencaComprador);
		}

		/// <summary>
		/// Expects at least one installment. Each installment first gets Total divided by the
		/// count, passed through the two-decimal rounding helper.
		/// </summary>
		public virtual void AjustarValorPagamentoRecebimento()
        {
            var totalPrevisao = Total;
            var parcelas = PagamentoRecebimento.Parcelas.Count();

            foreach (var parcela in PagamentoRecebimento.Parcelas)
            {
                var valorParcela = HelperDecimal.ArredondarParaDuasCasasDecimais(totalPrevisao / parcelas);
                parcela.SetarValor(valorParcela);
            }

            // The shares are summed after truncating each to two decimals. For example, if Total
            // is 100 with three installments of 33.33, the sum is 99.99 and the difference is
            // 0.01.
            var somaPagamentoRecebimentos = PagamentoRecebimento.Parcelas.Sum(pr => HelperDecimal.TruncarDuasCasasDecimais(pr.Valor));

            var valorDiferenca = totalPrevisao - somaPagamentoRecebimentos;

            // A positive difference, such as the 0.01 above, is added to the last installment. A
            // zero or negative difference goes to the first one, so a zero difference simply
            // rewrites its current value.
            if (valorDiferenca > decimal.Zero)
            {
                var ultimaParcela = PagamentoRecebimento.Parcelas.LastOrDefault();
                // The corrected value is written to the installment's latest Historico entry
                // rather than through parcela.SetarValor.
                ultimaParcela.Historico.LastOrDefault().SetarValor(ultimaParcela.Valor + valorDiferenca);
            }
            else
            {
                var primeiraParcela = PagamentoRecebimento.Parcelas.FirstOrDefault();
                primeiraParcela.Historico.LastOrDefault().SetarValor(primeiraParcela.Valor + valorDiferenca);
            }
        }
	}
}
