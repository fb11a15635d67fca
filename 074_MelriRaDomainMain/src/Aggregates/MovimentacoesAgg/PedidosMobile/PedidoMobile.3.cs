/*
 * Part of the mobile order that turns its data into financial records: it builds a text note
 * listing the movements the order references, and turns the order's payments into a Recebimento.
 * Each entry in Pagamentos becomes an ItemPagamento. The receipt builder then sets up a
 * pre-fiscal-document context from the company's configured defaults, collects every item's
 * installments against that context, and passes them to the payment/receipt factory.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
	public partial class PedidoMobile
	{
		/// <summary>
		/// Entries follow one another in reference order, so with two references the text reads "A:
		/// 1; B: 2; ". It keeps the trailing separator.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string RetornarObservacaoDocumentoImportado()
		{
			string result;
			result = string.Empty;
			// A null or empty reference list both give an empty string, never null.
			if (this.MovimentacoesReferenciadas == null)
			{
				return result;
			}
			if (this.MovimentacoesReferenciadas.Any<MovimentacaoReferenciada>())
			{
				result = string.Empty;
				foreach (MovimentacaoReferenciada current in this.MovimentacoesReferenciadas)
				{
					// The label is what HelperEnum maps from the reference type's text, followed
					// by the reference's Identificacao.
					result += string.Format("{0}: {1}; ", HelperEnum.RetornarValorPelaDescricao<TipoMovimentacao>(current.Tipo.ToString()), current.Identificacao);
				}
			}
			return result;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private IEnumerable<ItemPagamento> RetornarItensDePagamentoMobile()
		{
			// Yields exactly one item per entry in Pagamentos.
			return HelperIEnumerable.ToListEmptyWhenNull<ItemPagamento>(from pm in this.Pagamentos
															 select this.CriarItemPagamento(pm));
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Recebimento CriarRecebimentoParaPedidoPreDocumentoFiscal(IEnumerable<ItemPagamento> itensPagamento)
		{
			// The company id as a string is the key for every configuration lookup below.
			string value = this.Empresa.Id.ToString();
			IEnumerable<RelacaoEspecieConta> relacoesEspecieConta = this.RelacaoEspecieContaRepositoryRead.Find(EntityEmpresaSpecification<RelacaoEspecieConta>.AtivoPorEmpresa(this.Empresa.Id));
			// Cost center, chart of accounts, interest, fine and cash-book account all come from
			// company-level defaults, not from the order.
			PedidoPreDocumentoFiscal pedidoPreDocumentoFiscal = PedidoPreDocumentoFiscal.Criar().ComCentroCusto(this.ConfiguracaoRepositoryRead.ObterConfiguracao<CentroCustoSaidaPadrao, CentroCusto>(value)).ComPlanoConta(this.ConfiguracaoRepositoryRead.ObterConfiguracao<PlanoContaSaidaPadrao, PlanoConta>(value)).ComJuro(this.ConfiguracaoRepositoryRead.ObterConfiguracao<TipoCalculoJuro, IJuro>(value)).ComMulta(this.ConfiguracaoRepositoryRead.ObterConfiguracao<PercentualMulta, Multa>(value)).ComDataHora(this.DataHora).ComEmpresa(this.Empresa).ComPessoa(this.Cliente).ComNomeUsuario(this.NomeUsuario).ComConta(this.ContaRepositoryRead.ObterContaLivroCaixa()).ComRelacoesEspecieConta(relacoesEspecieConta);
			// Every item gets the same pre-document, so all installments share its defaults. The
			// per-item lists are flattened into one list.
			List<ParcelaRecebimento> list = HelperIEnumerable.ToListEmptyWhenNull<ParcelaRecebimento>(from m in itensPagamento
																	   from parcela in m.ParcelaRecebimento(pedidoPreDocumentoFiscal)
																	   select parcela);
			// The "as" cast gives null if the factory builds a PagamentoRecebimento that is not a
			// Recebimento.
			return FluentFactory<PagamentoRecebimentoFactory>.Init().SetarParcelas(list).Criar() as Recebimento;
		}
	}
}
