/*
 * Tracks one document item's partial import into a stock exit: the stock quantities to import now,
 * those already imported, and what is still available. Instances come from the static Criar and
 * the Com methods. Preencher then attaches the item and movement that the derived properties read.
 * EfetivarEstoqueImportado moves pending quantities into the imported history, and
 * AdicionarQuantidadeImportada copies that history from another instance.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
	using System.Collections.Generic;
	using System.Linq;
	using Infrastructure.Crosscutting.Helper;
	using CadastrosAgg.ProdutosServicos.Estoques;
	using CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
	using CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
	using Itens;
	using MongoDB.Bson;

	public class ItemImportacaoParcial
	{
		#region Atributos
		private IItemProduto itemProduto;
		private Movimentacao movimentacao;
		#endregion

		#region Contrutores
		private ItemImportacaoParcial() 
		{
		}

		private ItemImportacaoParcial(
			int numero,
			ObjectId produtoservicoempresareferencia,
			IEnumerable<EstoqueQuantidade> quantidadesimportar)
		{
			Numero = numero;
			ProdutoServicoEmpresaReferencia = produtoservicoempresareferencia;
			QuantidadesImportar = quantidadesimportar;
		}
		#endregion

		#region Metodos
		/// <summary>
		/// Returns a new instance carrying only Numero, the reference and QuantidadesImportar.
		/// QuantidadesImportadas, PodeAlterarQuantidadeImportar and the attached item and movement
		/// start unset, so Preencher must come after the Com chain.
		/// </summary>
		protected virtual ItemImportacaoParcial Build()
		{
			return new ItemImportacaoParcial(Numero, ProdutoServicoEmpresaReferencia, QuantidadesImportar);
		}
		#endregion

		#region Propriedades e Campos
		public virtual int Numero { get; protected set; }
		public virtual ObjectId ProdutoServicoEmpresaReferencia { get; protected set; }
		public virtual IEnumerable<EstoqueQuantidade> QuantidadesImportar { get; protected set; }
		public virtual IEnumerable<EstoqueQuantidade> QuantidadesImportadas { get; protected set; }
		#endregion

		#region Propriedades Auxiliares
		public virtual string DescricaoProdutoServico => itemProduto?.ProdutoServico?.Descricao ?? string.Empty;
		public virtual EstoqueMovimentacao EstoqueDisponivel => ObterEstoqueDisponivel();
		/// <summary>
		/// Unlike the item-based properties, this dereferences the movement without a null check,
		/// so it needs Preencher first.
		/// </summary>
		public virtual long NumeroMovimentacao => movimentacao.Numero;
		public virtual ObjectId IdMovimentacao => movimentacao.Id;
		public virtual decimal QuantidadeOriginal => itemProduto?.Quantidade ?? decimal.Zero;
		public virtual decimal DescontoProporcional => itemProduto?.DescontoProporcional ?? decimal.Zero;
		public virtual decimal DescontoDigitado => itemProduto?.DescontoDigitado ?? decimal.Zero;
		public virtual decimal OutrasDespesasDigitado => itemProduto?.OutrasDespesasDigitado ?? decimal.Zero;
		public virtual decimal OutrasDespesasProporcional => itemProduto?.OutrasDespesasProporcional ?? decimal.Zero;
		/// <summary>
		/// Null-safe sums: imported quantities of 3 and 2 give 5, and a null list gives 0.
		/// </summary>
		public virtual decimal QuantidadeImportada => QuantidadesImportadas.ToListEmptyWhenNull().Sum(x => x.Quantidade);
		public virtual decimal QuantidadeImportar => QuantidadesImportar.ToListEmptyWhenNull().Sum(x => x.Quantidade);
		#endregion

		#region Metodos Auxiliares
		public virtual EstoqueMovimentacao ObterEstoqueImportar()
		{
			// Turns the pending quantities into a movement; this is null when no item or item
			// movement is attached.
			return itemProduto?.EstoqueMovimentacao?.Criar(QuantidadesImportar);
		}
		#endregion

		#region Metodos Internos
		public virtual ItemImportacaoParcial Preencher(IItemProduto itemProduto, Movimentacao movimentacao)
		{
			this.itemProduto = itemProduto;
			this.movimentacao = movimentacao;
			var item = HelperObject.To<IItemDocumentoAuxiliarSaida>(itemProduto);
			// The import quantity is editable when the item does not convert to
			// IItemDocumentoAuxiliarSaida, or when it carries no CondicaoEspecial.
			PodeAlterarQuantidadeImportar = item == null || item.CondicaoEspecial.IsNull();
			
			return this;
		}

		public virtual bool PodeAlterarQuantidadeImportar { get; set; }

		public virtual void EfetivarEstoqueImportado()
		{
			// Pending quantities are appended but not cleared, so a second call adds the same
			// quantities again.
			var quantidadesimportadas = QuantidadesImportadas.ToListEmptyWhenNull();
			quantidadesimportadas.AddRange(QuantidadesImportar);
			QuantidadesImportadas = quantidadesimportadas.ToList();
		}
		#endregion

		#region Metodos Construtores
		public static ItemImportacaoParcial Criar()
		{
			return new ItemImportacaoParcial();
		}

		public virtual ItemImportacaoParcial ComNumero(int numero)
		{
			Numero = numero;
			return Build();
		}

		public virtual ItemImportacaoParcial ComProdutoServicoEmpresaReferencia(ObjectId produtoservicoempresareferencia)
		{
			ProdutoServicoEmpresaReferencia = produtoservicoempresareferencia;
			return Build();
		}

		public virtual ItemImportacaoParcial ComQuantidadesImportar(IEnumerable<EstoqueQuantidade> quantidadesimportar)
		{
			QuantidadesImportar = quantidadesimportar;
			return Build();
		}
		#endregion

		#region Metodos Auxiliares Privados
		private EstoqueMovimentacao ObterEstoqueDisponivel()
		{
			var estoquemovimentacao = itemProduto.EstoqueMovimentacao;
			// Each imported quantity is negated before being passed to Adicionar on the item's
			// movement; an imported 4 becomes -4. The item must be attached, since it is read
			// without a null check.
			var quantidadesinvertidas = QuantidadesImportadas.ToListEmptyWhenNull()
				.Select(x => new EstoqueQuantidade(x.Quantidade * decimal.MinusOne, x.EstoqueReferencia, x.EstoqueReferenciaParent, x.Id))
				.ToList();
			return estoquemovimentacao.Adicionar(quantidadesinvertidas);
		}

		public virtual EstoqueMovimentacao ObterEstoqueImportado(Estoque estoque)
		{
			var ImportarPorEstoque = estoque.IsNotNull();

			// Without a stock there is nothing to combine, and callers receive null.
			if (!ImportarPorEstoque)
			{
				return null;
			}

			var estoquemovimentacaoestoque = estoque.ObterEstoqueMovimentacao(null);
			var estoquemovimentacaoparcial = ObterEstoqueImportar();

			// Merges the stock's own movement with the pending-import movement into a single
			// movement built from the item's movement.
			return itemProduto.EstoqueMovimentacao.Criar(new List<EstoqueMovimentacao>{estoquemovimentacaoestoque, estoquemovimentacaoparcial});
		}

		public virtual ItemImportacaoParcial AdicionarQuantidadeImportada(ItemImportacaoParcial itemImportacaoParcialBase)
		{
			// Copies the base's history only when the base has imported something and either the
			// original quantities differ or this instance has no history yet. For example, base
			// imported 5 of 10 and this original is 12, so the history is copied.
			if (itemImportacaoParcialBase.QuantidadeImportada != decimal.Zero && ((QuantidadeOriginal != itemImportacaoParcialBase.QuantidadeOriginal) || (QuantidadesImportadas.IsNull())))
			{
				QuantidadesImportadas = itemImportacaoParcialBase.QuantidadesImportadas.ToListEmptyWhenNull();
			}

			return this;
		}
		#endregion
	}
}
