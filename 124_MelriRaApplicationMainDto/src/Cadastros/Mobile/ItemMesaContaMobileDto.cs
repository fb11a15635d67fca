/*
 * Holds one ordered item of a table account for the mobile side: product, waiter, customer and
 * printer references, quantity, price, add-ons and removed components. The constructor gives every
 * string and collection a non-null value. Three read-only properties work out money values from
 * the stored fields each time they are read: TotalBruto from price times quantity, TotalAdicionais
 * from the add-ons scaled by this item's quantity, and Total as their sum plus Frete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
	public class ItemMesaContaMobileDto : EntityBaseDto
	{
		/// <summary>
		/// Gives every string and sequence a non-null default, so callers can read, sum or
		/// enumerate them without null checks. Numeric and boolean properties keep their zero and
		/// false defaults.
		/// </summary>
		public ItemMesaContaMobileDto()
		{
			ProdutoServicoEmpresaReferencia = string.Empty;
			GarcomReferencia = string.Empty;
			GarcomNome = string.Empty;
			Observacoes = Enumerable.Empty<string>();
			// DataHora is stored as text, and its default is DateTime.MinValue written in the
			// dd/MM/yyyy HH:mm:ss pattern. The slash in that pattern is replaced by the current
			// culture's date separator, so anything reading this value must parse it with the same
			// pattern and culture.
			DataHora = DateTime.MinValue.ToString("dd/MM/yyyy HH:mm:ss");
			Descricao = string.Empty;
			Codigo = string.Empty;
			Unidade = string.Empty;
			Situacao = string.Empty;
			PessoaId = string.Empty;
			PessoaCelular = string.Empty;
			PessoaNome = string.Empty;
			PessoaCpf = string.Empty;
			ImpressoraReferencia = string.Empty;
			ImpressoraProdutoReferencia = string.Empty;
			Adicionais = Enumerable.Empty<ItemMesaContaAdicionalDto>();
			ComponentesRemovidos = Enumerable.Empty<ComponenteDto>();
			CabecalhoImpressoCriadoPeloDelivery = string.Empty;
			DepartamentoReferencia = string.Empty;
			TituloAutoAtendimento = string.Empty;
			NomeUsuarioAutorizouCancelamento = string.Empty;
			ResumoPedido = string.Empty;
		}

		public string ProdutoServicoEmpresaReferencia
		{
			get;
			set;
		}

		public long NumeroMesaConta
		{
			get;
			set;
		}

		public long NumeroMesaContaPedirMenu
		{
			get;
			set;
		}

		public int NumeroMesa
		{
			get;
			set;
		}

		public string GarcomReferencia
		{
			get;
			set;
		}

		public string GarcomNome
		{
			get;
			set;
		}

		public decimal PercentualComissao
		{
			get;
			set;
		}

		public decimal ValorComissao
		{
			get;
			set;
		}

		public decimal Quantidade
		{
			get;
			set;
		}

		public IEnumerable<string> Observacoes
		{
			get;
			set;
		}

		public bool Impresso
		{
			get;
			set;
		}

        public bool Cancelado
        {
            get;
            set;
        }

		public string DataHora
		{
			get;
			set;
		}

		public long NumeroMesaContaOrigem
		{
			get;
			set;
		}

		public string Descricao
		{
			get;
			set;
		}

		public string Codigo
		{
			get;
			set;
		}

		public string Unidade
		{
			get;
			set;
		}

		public decimal ValorUnitario
		{
			get;
			set;
		}

		public string Situacao
		{
			get;
			set;
		}

		public int Cer
		{
			get;
			set;
		}

		public int Coo
		{
			get;
			set;
		}

		public int NumeroSequencialEcf
		{
			get;
			set;
		}

		public string PessoaId
		{
			get;
			set;
		}

		public string PessoaCelular
		{
			get;
			set;
		}

		public string PessoaNome
		{
			get;
			set;
		}

		public string PessoaCpf
		{
			get;
			set;
		}

		public bool GeradoItemPedido
		{
			get;
			set;
		}

		public string ImpressoraReferencia
		{
			get;
			set;
		}

		public string ImpressoraProdutoReferencia
		{
			get;
			set;
		}

		public IEnumerable<ItemMesaContaAdicionalDto> Adicionais
		{
			get;
			set;
		}

		public IEnumerable<ComponenteDto> ComponentesRemovidos
		{
			get;
			set;
		}

		public bool CriadoPeloDelivery
		{
			get;
			set;
		}

		public string CabecalhoImpressoCriadoPeloDelivery
		{
			get;
			set;
		}

        public decimal TotalBruto
        {
            get
            {
                // Worked each time it is read: a ValorUnitario of 2.50 times a Quantidade of 3
                // gives 7.50, and HelperDecimal.TruncarDuasCasasDecimais is then applied to that
                // product.
                return HelperDecimal.TruncarDuasCasasDecimais((this.ValorUnitario * this.Quantidade));
            }
        }

        public decimal TotalAdicionais
        {
            get
            {
                // Each add-on works out its own total from this item's Quantidade, and the helper
                // is applied once to the sum rather than to each add-on. An empty Adicionais sums
                // to zero.
                return HelperDecimal.TruncarDuasCasasDecimais(this.Adicionais.Sum(adicional => adicional.ObterTotal(this.Quantidade)));
            }
        }

        public decimal Total
        {
            get
            {
                // Frete is added as stored, without the helper. DescontoPedirMenu and
                // ValorComissao are not part of this sum.
                return this.TotalBruto + this.TotalAdicionais + this.Frete;
            }
        }

		public string DepartamentoReferencia
		{
			get;
			set;
		}

		public string TituloAutoAtendimento
		{
			get;
			set;
		}

		public decimal Frete
		{
			get;
			set;
		}

		public bool ItemBase
		{
			get;
			set;
		}

		public string NomeUsuarioAutorizouCancelamento
		{
			get;
			set;
		}

		public string ResumoPedido
		{
			get;
			set;
		}

		public decimal DescontoPedirMenu
		{
			get;
			set;
		}
	}
}
