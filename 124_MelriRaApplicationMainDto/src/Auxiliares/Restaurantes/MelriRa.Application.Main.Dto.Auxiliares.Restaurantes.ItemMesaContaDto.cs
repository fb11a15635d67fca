/*
 * Holds one ordered item of a restaurant table account, with customer, waiter, price, printing and
 * fiscal fields. It also derives the item's money totals and sorted text forms of its add-ons,
 * notes and removed components. Collection properties start as empty sequences, so the derived
 * members work on a fresh instance. Total builds on TotalProdutos and TotalAdicionais, and Clonar
 * returns a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Helper = MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
	public class ItemMesaContaDto : EntityBaseDto
	{
		public string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;
		public long NumeroMesaConta { get; set; }
		public DateTime DataHora { get; set; }
		public int NumeroMesa { get; set; }
		public string PessoaId { get; set; } = string.Empty;
		public string PessoaCelular { get; set; } = string.Empty;
		public string PessoaNome { get; set; } = string.Empty;
		public string PessoaCpf { get; set; } = string.Empty;
		public SituacaoMesaConta Situacao { get; set; } = SituacaoMesaConta.Livre;
		public string GarcomReferencia { get; set; } = string.Empty;
		public decimal PercentualComissao { get; set; }
		public decimal ValorComissao { get; set; }
		public decimal Quantidade { get; set; }
		public IEnumerable<string> Observacoes { get; set; } = Enumerable.Empty<string>();
		public bool Impresso { get; set; }
		public bool Cancelado { get; set; }
		public long NumeroMesaContaOrigem { get; set; }
		public string Descricao { get; set; } = string.Empty;
		public string Codigo { get; set; } = string.Empty;
		public string Unidade { get; set; } = string.Empty;
		public decimal ValorUnitario { get; set; }
		public string ImpressoraReferencia { get; set; } = string.Empty;
		public string ImpressoraProdutoReferencia { get; set; } = string.Empty;
		public int Cer { get; set; }
		public int Coo { get; set; }
		public int NumeroSequencialEcf { get; set; }
		public bool GeradoItemPedido { get; set; }
		public IEnumerable<ItemMesaContaAdicionalDto> Adicionais { get; set; } = Enumerable.Empty<ItemMesaContaAdicionalDto>();
		/// <summary>
		/// The empty default is typed as ComponenteDtoNull, which this property accepts because
		/// IEnumerable is covariant; it still yields no elements.
		/// </summary>
		public IEnumerable<ComponenteDto> ComponentesRemovidos { get; set; } = Enumerable.Empty<ComponenteDtoNull>();
		public bool CriadoPeloDelivery { get; set; }
		/// <summary>
		/// Returns zero when Adicionais fails the helper's not-null check. Otherwise each add-on's
		/// ObterTotal receives this item's Quantidade, so add-on totals are worked out against how
		/// many of the item were ordered.
		/// </summary>
		public decimal TotalAdicionais
		{
			get
			{
				return !Helper.HelperObject.IsNotNull(Adicionais) ? 0 : Adicionais.Sum(adicional => adicional.ObterTotal(Quantidade));
			}
		}
		public decimal TotalProdutos
		{
			get { return Helper.HelperDecimal.TruncarDuasCasasDecimais(ValorUnitario*Quantidade); }
		}
		/// <summary>
		/// Adds products, ValorComissao and add-ons; Frete and DescontoPedirMenu are not part of
		/// this sum.
		/// </summary>
		public decimal Total
		{
			get { return TotalProdutos + ValorComissao + TotalAdicionais; }
		}
		public string DepartamentoReferencia { get; set; } = string.Empty;
		public string PessoaTabelaPrecoReferencia { get; set; } = string.Empty;
		public string PessoaTabelaPrecoDescricao { get; set; } = string.Empty;
		public string TituloAutoAtendimento { get; set; } = string.Empty;
		public string DepartamentoDescricao { get; set; } = string.Empty;
		public decimal Frete { get; set; }
		public bool ItemBase { get; set; }
		public string NomeUsuarioAutorizouCancelamento { get; set; } = string.Empty;
		public string ResumoPedido { get; set; } = string.Empty;
		public DateTime DataHoraEntregaRetirada { get; set; }
		public decimal DescontoPedirMenu { get; set; }
		public long NumeroMesaContaPedirMenu { get; set; }
		public IEnumerable<string> ItensAgrupados { get; set; } = Enumerable.Empty<string>();

		/// <summary>
		/// Each add-on becomes reference:quantity:unit price, and the strings are sorted and then
		/// joined with a pipe, so the same add-ons in any order give the same text. For example,
		/// (B,1,2.5) and (A,2,1) give A:2:1|B:1:2.5 under a culture that uses a dot. string.Format
		/// writes decimals in the current culture.
		/// </summary>
		public string AdicionaisToText
		{
			get
			{
				return string.Join("|",
					Helper.HelperIEnumerable.ToListEmptyWhenNull(Adicionais).Select(
						x =>
							string.Format("{0}:{1}:{2}", x.ProdutoEmpresaReferencia, x.Quantidade, x.PrecoUnitario))
						.OrderBy(x => x));
			}
		}
		public string ObservacoesToText
		{
			get
			{
				return string.Join("|",
					Helper.HelperIEnumerable.ToListEmptyWhenNull(Observacoes).OrderBy(x => x));
			}
		}
		/// <summary>
		/// Follows the same scheme as AdicionaisToText, with reference:quantity for each removed
		/// component; an empty list yields an empty string.
		/// </summary>
		public string ComponentesRemovidosToText
		{
			get
			{
				return string.Join("|",
					Helper.HelperIEnumerable.ToListEmptyWhenNull(ComponentesRemovidos).Select(
						x =>
							string.Format("{0}:{1}", x.ProdutoReferencia, x.Quantidade))
						.OrderBy(x => x));
			}
		}

		/// <summary>
		/// MemberwiseClone copies fields shallowly, so the clone shares the same collection
		/// instances. Mutating a shared collection shows in both objects, while reassigning a
		/// property on one does not.
		/// </summary>
		public ItemMesaContaDto Clonar()
		{
			return (ItemMesaContaDto) MemberwiseClone();
		}
	}
}
