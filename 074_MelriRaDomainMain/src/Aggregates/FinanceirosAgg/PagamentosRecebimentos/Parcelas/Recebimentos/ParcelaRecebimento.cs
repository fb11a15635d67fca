/*
 * ParcelaRecebimento is a receivable installment built on Parcela and tagged with the
 * "Recebimentos" collection name. Its interest and fine are computed on read rather than stored:
 * pending installments use today's date and settled ones use the settlement date. ValorTotal adds
 * the pending charges to Valor. It overrides Parcela's factory hooks to copy itself for partial
 * settlements and reversals, and it can produce a payable installment for an advance. From its
 * latest history entries it builds account movements through fluent factories: a credit on
 * settlement and a debit on reversal.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos
{
	[CollectionName("Recebimentos")]
	public partial class ParcelaRecebimento : Parcela
	{
		#region Construtores

		public ParcelaRecebimento() {}

		#endregion Construtores

		#region Propriedades

		/// <summary>
		/// May be null, in which case both interest properties return zero.
		/// </summary>
		public virtual IJuro Juro { get; protected set; }

		/// <summary>
		/// May be null, in which case both fine properties return zero.
		/// </summary>
		public virtual Multa Multa { get; protected set; }

		public virtual string ContratoReferenciaFaturaFiscal { get; protected set; }

		public virtual string MovimentacaoReferenciaFaturaFiscal { get; protected set; }

		public virtual string IdDePagar { get; protected set; }

		public virtual string IdempotencyKeyDePagar { get; protected set; }

		public virtual decimal ValorJuro
		{
			get
			{
				// Interest applies only while pending. It is evaluated against DateTime.Today, so
				// the result grows from day to day without any state changing.
				if (Situacao is Pendente == false)
					return decimal.Zero;

				var juro = Juro;

				if (juro == null)
					return decimal.Zero;

				return juro.Calcular(Valor, Vencimento, DateTime.Today);
			}
		}

		public virtual decimal ValorMulta
		{
			get
			{
				if (Situacao is Pendente == false)
					return decimal.Zero;

				var multa = Multa;

				if (multa == null)
					return decimal.Zero;

				return multa.Calcular(Valor, Vencimento, DateTime.Today);
			}
		}

		public virtual decimal ValorJuroQuitado
		{
			get
			{
				// Once settled, interest is computed up to DataQuitacao instead of today, so the
				// amount stays fixed after settlement.
				if (Situacao is Quitada == false)
					return decimal.Zero;

				var juro = Juro;

				if (juro == null)
					return decimal.Zero;

				return juro.Calcular(Valor, Vencimento, DataQuitacao);
			}
		}

		public virtual decimal ValorMultaQuitado
		{
			get
			{
				if (Situacao is Quitada == false)
					return decimal.Zero;

				var multa = Multa;

				if (multa == null)
					return decimal.Zero;

				return multa.Calcular(Valor, Vencimento, DataQuitacao);
			}
		}

		/// <summary>
		/// For example, with Valor 100, interest 2 and fine 5, a pending installment totals 107.
		/// When it is Quitada, ValorJuro and ValorMulta return zero, so the total falls back to
		/// Valor. The settled charges are then read from the Quitado properties.
		/// </summary>
		public override decimal ValorTotal { get { return Valor + ValorJuro + ValorMulta; } }

		#endregion

		#region Metodos Publicos

		/// <summary>
		/// Stores the value as given, with no validation; it is carried into every copy made by the
		/// factory hooks below.
		/// </summary>
		public virtual void DefinirIdDePagar(string idDePagar) { IdDePagar = idDePagar; }

		public virtual void DefinirIdempotencyKeyDePagar(string idempotencyKey) { IdempotencyKeyDePagar = idempotencyKey; }

		#endregion

		#region Metodos Protegidos

		/// <summary>
		/// Creates the installment for the remaining difference of a partial settlement. The due
		/// date and value come from quitacao, and the payment type, plan, cost center and account
		/// come from the pending history. The reference is the first item of
		/// Referencia.GerarSequencia(1), while interest, fine and invoice references are copied.
		/// </summary>
		protected override Parcela CriarParcelaParcial(HistoricoPendente parcelaPendente, QuitacaoParcelas quitacao, int ordem)
		{
			return new ParcelaRecebimento(ordem, Descricao, Documento, Pessoa, DataEmissao, quitacao.VencimentoProximaParcela, quitacao.ValorDiferenca, parcelaPendente.EspeciePagamento, parcelaPendente.PlanoConta,
											parcelaPendente.CentroCusto, parcelaPendente.Conta, quitacao.NomeUsuario, quitacao.Empresa,
											Juro, Multa, Referencia.GerarSequencia(1).FirstOrDefault(), Observacao, ContratoReferenciaFaturaFiscal, MovimentacaoReferenciaFaturaFiscal, IdDePagar);
		}

		/// <summary>
		/// Creates a copy for a reversal, valued by historico.ObterValorEstorno(). Unlike the
		/// partial case, it keeps the same Ordem, Vencimento and Referencia.
		/// </summary>
		protected override Parcela CriarParcela(Historico historico, string nomeUsuario)
		{
			return new ParcelaRecebimento(Ordem, Descricao, Documento, Pessoa, DataEmissao, Vencimento, historico.ObterValorEstorno(), historico.EspeciePagamento, historico.PlanoConta,
											historico.CentroCusto, historico.Conta, nomeUsuario, historico.Empresa,
											Juro, Multa, Referencia, Observacao, ContratoReferenciaFaturaFiscal, MovimentacaoReferenciaFaturaFiscal, IdDePagar);
		}

		/// <summary>
		/// Uses ValorTotal, so any interest and fine pending at call time become part of the
		/// payable amount. The person, plan and cost center come from the arguments instead of this
		/// installment.
		/// </summary>
		public virtual ParcelaPagamento CriarParcelaAntecipacao(Pessoa pessoa, PlanoConta planoConta, CentroCusto centroCusto,string nomeUsuario)
		{
			return new ParcelaPagamentoManual(Ordem, Descricao, Documento, pessoa, Vencimento, DataEmissao, ValorTotal, EspeciePagamento, planoConta,
												centroCusto, Conta, nomeUsuario, Empresa, Observacao, Referencia, null, null, null);
		}

		public override MovimentoConta ObterMovimentoContaQuitada()
		{
			// Rejects any situation other than Quitada before reading the history.
			AssertionConcern.AssertArgumentTrue(Situacao is Quitada, Messages.exception_Parcela_Invalida_MovimentoConta);

			// Relies on the last history entry being a HistoricoQuitado, which supplies the
			// amount, account, plan, company, cost center and competency date.
			var historicoParaObterData = Historico.LastOrDefault() as HistoricoQuitado;

			// AVista only changes the text at the start of the description.
			var descricao = AVista ? "Recebimento à vista" : "Recebimento parcela";

			return FluentFactory<MovimentoContaRecebimentoFactory>.Init()
														 .SetarCreditoDebito(FluentFactory<CreditoFactory>.Init().SetarValor(historicoParaObterData.Valor).Criar())
														 .SetarContaReferencia(historicoParaObterData.ContaReferencia)
														 .SetarParcelaReferencia(Id)
														 .SetarPlanoContaCodigo(historicoParaObterData.PlanoContaCodigoUnico)
														 .SetarDescricao(string.Format("{0} {1} {2}", descricao, Descricao, ToDocumentoOrdem))
														 .SetarDocumento(ToDocumentoOrdem)
														 .SetarEspecie(EspeciePagamento.Descricao)
														 .SetarPessoaReferencia(Pessoa.Id)
														 .SetarEmpresaReferencia(historicoParaObterData.EmpresaReferencia)
														 .SetarCentroCustoCodigo(historicoParaObterData.CentroCustoCodigoUnico)
														 .SetarDataHoraCompetencia(historicoParaObterData.DataQuitacao)
														 .Criar();
		}

		public override MovimentoConta ObterMovimentoContaEstornada(bool utilizarDataQuitacaoParaEstorno)
		{
			HistoricoEstornado historicoEstornado;
			HistoricoQuitado historicoQuitado;

			AssertionConcern.AssertArgumentTrue(Situacao is Estornada, Messages.exception_Parcela_Invalida_MovimentoConta);

			// The last history entry is expected to be the reversal, which supplies the account,
			// plan, company and cost center.
			historicoEstornado = Historico.LastOrDefault() as HistoricoEstornado;

			// Searches the whole history for the latest settlement, because the reversal entry
			// itself is not where the reversed amount is read from.
			historicoQuitado = Historico.OfType<HistoricoQuitado>().LastOrDefault();

			DateTime data;

			// The flag picks the competency date: the original settlement date, or the date of the
			// reversal.
			if (utilizarDataQuitacaoParaEstorno)
				data = historicoQuitado.DataQuitacao;
			else
				data = historicoEstornado.Data;

			// Posts a debit marked as a reversal. If no settlement entry is found, the debit
			// amount is zero.
			return FluentFactory<MovimentoContaRecebimentoFactory>.Init()
														 .SetarCreditoDebito(FluentFactory<DebitoFactory>.Init()
																								.SetarValor(historicoQuitado != null ? historicoQuitado.Valor : decimal.Zero)
																								.Criar())
														 .SetarIsEstorno(true)
														 .SetarContaReferencia(historicoEstornado.ContaReferencia)
														 .SetarParcelaReferencia(Id)
														 .SetarPlanoContaCodigo(historicoEstornado.PlanoContaCodigoUnico)
														 .SetarDescricao(string.Format("Estorno de recebimento do documento: {0} {1}", Descricao, ToDocumentoOrdem))
														 .SetarDocumento(ToDocumentoOrdem)
														 .SetarEspecie(EspeciePagamento.Descricao)
														 .SetarPessoaReferencia(Pessoa.Id)
														 .SetarEmpresaReferencia(historicoEstornado.EmpresaReferencia)
														 .SetarCentroCustoCodigo(historicoEstornado.CentroCustoCodigoUnico)
														 .SetarDataHoraCompetencia(data)
														 .Criar();
		}

		#endregion
	}
}
