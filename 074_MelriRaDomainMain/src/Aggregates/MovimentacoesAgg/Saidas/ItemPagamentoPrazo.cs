/*
 * Builds a payment item of type TipoPagamento.Prazo that holds its installments and turns each one
 * into a ParcelaRecebimento through ParcelaFactory. Each installment supplies its own order, due
 * date, amount, account, reference and note, while the pre-fiscal document supplies the number,
 * person, company, user, emission date, fine and default interest.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	public class ItemPagamentoPrazo : ItemPagamento
	{
		public ItemPagamentoPrazo(decimal valor, decimal valorDigitado, IEnumerable<ParcelaPrazo> parcelas)
			: base((int)TipoPagamento.Prazo, valor, valorDigitado)
		{
			Parcelas = parcelas;
		}

		/// <summary>
		/// Leaves Parcelas null, and ObterParcelas needs it set.
		/// </summary>
		public ItemPagamentoPrazo()
		{
		}

		public virtual IEnumerable<ParcelaPrazo> Parcelas { get; protected set; }

		public override IEnumerable<ParcelaRecebimento> ObterParcelas(
			IPreDocumentoFiscal preDocumentoFiscal, EspeciePagamento especiePagamento)
		{
			// Looked up once per call; a null result makes the plan of account and cost center
			// fall back to the document's own.
			var relacaoEspecieConta = preDocumentoFiscal.ObterRelacaoEspecieConta(especiePagamento.Codigo, string.Empty);

			// The query is lazy, so it runs again on each enumeration. An installment with a
			// positive TaxaJuro gets simple interest at that rate with the document's grace days,
			// and GerarBoleto swaps in a boleto species.
			return this.Parcelas.Select(x => FluentFactory<ParcelaFactory>.Init()
					.SetarDescricao("Gerado pelo sistema")
					.SetarOrdem(x.Ordem)
					.SetarDocumento(preDocumentoFiscal.RetornarNumeroDocumento().ToString())
					.SetarPessoa(preDocumentoFiscal.Pessoa)
					.SetarVencimento(x.Vencimento)
					.SetarDataEmissao(preDocumentoFiscal.RetornarDataInicioEmissao())
					.SetarValor(x.Valor)
					.SetarEspeciePagamento(x.GerarBoleto ? new EspeciePagamento(new Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos.Boleto(), 8, "Boleto", true) : especiePagamento)
					.SetarNomeUsuario(preDocumentoFiscal.NomeUsuario)
					.SetarEmpresa(preDocumentoFiscal.Empresa)
					.SetarPlanoConta(relacaoEspecieConta?.PlanoConta ?? preDocumentoFiscal.PlanoConta)
					.SetarCentroCusto(relacaoEspecieConta?.CentroCusto ?? preDocumentoFiscal.CentroCusto)
					.SetarConta(x.Conta)
					.SetarReferencia(x.Referencia)
					.SetarJuro((x.TaxaJuro > decimal.Zero
						? (IJuro)new JuroSimples(x.TaxaJuro, preDocumentoFiscal.Juro.DiasCarencia)
						: (IJuro)preDocumentoFiscal.Juro))
					.SetarMulta(preDocumentoFiscal.Multa)
					.SetarObservacao(x.Observacao)
					.SetarGerarBoleto(x.GerarBoleto)
					.Criar() as ParcelaRecebimento);
		}
	}
}
