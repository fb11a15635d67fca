/*
 * Serves as the abstract base for outgoing fiscal document items. It passes the shared item data
 * to ItemDocumentoFiscal: quantities and prices with their decimal places, discounts, other
 * expenses, freight, insurance, parties, PIS/COFINS, authorizations, purchase order references,
 * tax reform percentage and segmentation. It then stores the sale-only data: price table,
 * department reference, a government-buyer flag and a rate reduction percentage. These values can
 * only be set by this constructor or by subclasses.
 */
using System;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Segmentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
	public abstract class ItemDocumentoFiscalSaida : ItemDocumentoFiscal, IItemDocumentoFiscalSaida
	{
		/// <summary>
		/// The rule is suppressed because the constructor assigns virtual properties. A subclass
		/// override of those setters would run before the subclass constructor body.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
		protected ItemDocumentoFiscalSaida(decimal quantidade, int decimaisQuantidade,
		  decimal precoUnitario, int decimaisPrecoUnitario,
		  decimal descontoDigitado, decimal descontoProporcional, decimal outrasDespesasDigitado,
		  decimal outrasDespesasProporcional, decimal frete, decimal seguro, DateTime dataHora,
		  string observacao, ProdutoServicoHistorico produtoServico, ObjectId produtoServicoEmpresaReferencia,
		  NCMNBS ncmNbs, PessoaHistorico empresa, PessoaHistorico destinatario, bool cancelado,
		  string observacaoDigitada, TabelaPreco tabelaPreco, IPISCOFINS pis, IPISCOFINS cofins,
		  IEnumerable<Autorizacao> autorizacoes, string numeroPedidoCompra, string numeroItemPedidoCompra,
		  ObjectId departamentoReferencia, IPercentualReformaTributaria percentualReformaTributaria,
		  bool vendaOrgaoGovernamental, decimal percentualReducaoAliquota, Segmentacao segmentacao
		  )
			: base(quantidade, decimaisQuantidade, precoUnitario, decimaisPrecoUnitario,
		  descontoDigitado, descontoProporcional, outrasDespesasDigitado,
		  outrasDespesasProporcional, frete, seguro, dataHora, observacao, produtoServico,
		  produtoServicoEmpresaReferencia, ncmNbs, empresa, destinatario, cancelado, observacaoDigitada,
		  autorizacoes, pis, cofins, numeroPedidoCompra, numeroItemPedidoCompra, percentualReformaTributaria, segmentacao)
		{
			// These sale-only values are stored as given, with no range or null checks at this
			// level.
			TabelaPreco = tabelaPreco;
			DepartamentoReferencia = departamentoReferencia;
			VendaOrgaoGovernamental = vendaOrgaoGovernamental;
			PercentualReducaoAliquota = percentualReducaoAliquota;
		}

		public virtual TabelaPreco TabelaPreco { get; protected set; }
		/// <summary>
		/// The department is kept as an ObjectId reference rather than a loaded object.
		/// </summary>
		public virtual ObjectId DepartamentoReferencia { get; protected set; }
		public virtual bool VendaOrgaoGovernamental { get; protected set; }
		/// <summary>
		/// The reduction percentage is only stored here. Any use of it in rate calculations happens
		/// outside this class.
		/// </summary>
		public virtual decimal PercentualReducaoAliquota { get; protected set; }

		[ExcludeFromGuard]
		[Obsolete("Somente para uso de seriados/orm")]
		public ItemDocumentoFiscalSaida()
		{
			// This parameterless constructor exists for serializers and the ORM, which set the
			// protected properties afterwards.
			this.EnsureInvariants();
		}
	}
}
