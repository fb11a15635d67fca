/*
 * Row of an import list that pairs an ItemDto with a check flag and a stock-type view model chosen
 * by the item's movement direction. ObterDto writes the edited stock back into the item.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;
namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
	public class ItemImportacaoViewModel : ViewModelValidationBase
	{
		public bool Selecionado
		{
			get
			{
				return GetProperty(() => Selecionado);
			}
			set
			{
				SetProperty(() => Selecionado, value);
			}
		}

		public TipoEstoqueBaseViewModel TipoEstoque
		{
			get
			{
				return GetProperty(() => TipoEstoque);
			}
			set
			{
				SetProperty(() => TipoEstoque, value);
			}
		}

		public ItemImportacaoViewModel()
		{
		}

		public ItemImportacaoViewModel(ItemDto item)
		{
			Item = item;
			// For a service, the stock quantity is set to the item quantity before the stock view
			// model is built, so the view model starts from it.
			if (item.ProdutoServico.IsServico)
			{
				item.Estoque.Quantidade = item.Quantidade;
			}
			// Entrada uses the entry stock view model; every other movement type uses the exit
			// one. Both receive the same Estoque instance twice.
			TipoEstoque = item.TipoMovimentacao == TipoMovimentacao.Entrada ?
				new TipoEstoqueEntradaViewModel(item.Estoque, item.Estoque).ObterTipoEstoque().ViewModelBase :
				new TipoEstoqueSaidaViewModel(item.Estoque, item.Estoque).ObterTipoEstoque().ViewModelBase;
			TipoEstoque.ProjectedAsViewModel();
		}

		public ItemDto Item
		{
			get
			{
				return GetProperty(() => Item);
			}
			set
			{
				SetProperty(() => Item, value);
			}
		}

		/// <summary>
		/// Mutates and returns the same Item instance rather than a copy.
		/// </summary>
		public ItemDto ObterDto()
		{
			Item.Estoque = TipoEstoque.Dto;
			return Item;
		}

		/// <summary>
		/// Releases the stock view model built in the constructor.
		/// </summary>
		public override void Dispose()
		{
			TipoEstoque.Dispose();
		}
	}
}
