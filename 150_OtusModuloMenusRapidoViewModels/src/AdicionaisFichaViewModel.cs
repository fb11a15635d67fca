/*
 * Lets the user edit one list of add-on products shared by a group of quick-menu items. The
 * constructor merges every item's add-ons into a single list ordered by Ordem, and reads the group
 * limits from the first item. The search command looks a product up by text or barcode. It either
 * selects a lone hit or opens a product list view whose callback returns the choice, and Adicionar
 * then appends the chosen product as an add-on. Nothing reaches the menu items until Gravar
 * renumbers the list and writes it, with the limits, back to every item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.MenusRapido.ViewModels;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.MenusRapido.ViewModels
{
	public class AdicionaisFichaViewModel : ViewModelValidationBase
	{
		/// <summary>
		/// Menu items being edited. Gravar writes the same add-on list and limits to each of them.
		/// </summary>
		private readonly IEnumerable<ItemGrupoMenuViewModel> _itens;
		private readonly NavigationBase _navegar;

		public AdicionaisFichaViewModel(IEnumerable<ItemGrupoMenuViewModel> itens, ViewModelValidationBase viewmodel, NavigationBase navegar)
		{
			FichaViewModel = viewmodel;
			_itens = itens;
			_navegar = navegar;

			AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
			// The move commands can run only while Itens exists and the list itself reports that
			// the current item can move.
			MoverParaCimaCommand = new DelegateCommand(() => Itens.MoverParaCima(), () => Itens.IsNotNull() && Itens.PodeMoverParaCima());
			MoverParaBaixoCommand = new DelegateCommand(() => Itens.MoverParaBaixo(), () => Itens.IsNotNull() && Itens.PodeMoverParaBaixo());
			RemoverItemCommand = new DelegateCommand<ItemAdicionalMenuRapidoDto>(RemoverItem);
			CopiarProdutoEmpresaReferenciaItemCommand = new AsyncCommand<ItemAdicionalMenuRapidoDto>(CopiarProdutoEmpresaReferenciaItem, x => true, false);
			PesquisarProdutoServicoCommand = new DelegateCommand(PesquisarProduto);

			Itens = new Lista<ItemAdicionalMenuRapidoDto>();
			// Add-ons from all items are flattened into one list, so items with different add-ons
			// end up sharing the union after Gravar.
			Itens.Adicionar(itens.SelectMany(x => x.Dto.Adicionais).OrderBy(x => x.Ordem));
			Itens.PosicionarNoPrimeiro();

			// The group limits come from the first item alone, so at least one item must be passed
			// in.
			Minimo = _itens.FirstOrDefault().Dto.QuantidadeMinima;
			Maximo = _itens.FirstOrDefault().Dto.QuantidadeMaxima;
			UtilizarItemMaiorValor = _itens.FirstOrDefault().Dto.UtilizarItemMaiorValor;
		}

		public ViewModelValidationBase FichaViewModel
		{
			get { return GetProperty(() => FichaViewModel); }
			set { SetProperty(() => FichaViewModel, value); }
		}

		[Valid]
		public Lista<ItemAdicionalMenuRapidoDto> Itens
		{
			get { return GetProperty(() => Itens); }
			set { SetProperty(() => Itens, value); }
		}

		public ProdutoServicoEmpresaDto ProdutoEmpresa
		{
			get { return GetProperty(() => ProdutoEmpresa); }
			set { SetProperty(() => ProdutoEmpresa, value); }
		}

		public string DescricaoTela
		{
			get { return GetProperty(() => DescricaoTela); }
			set { SetProperty(() => DescricaoTela, value); }
		}

		/// <summary>
		/// Per-add-on quantities copied into each new add-on. They are separate from Minimo and
		/// Maximo, which are the group limits written back in Gravar.
		/// </summary>
		public decimal QuantidadeMinima
		{
			get { return GetProperty(() => QuantidadeMinima); }
			set { SetProperty(() => QuantidadeMinima, value); }
		}

		public decimal QuantidadeMaxima
		{
			get { return GetProperty(() => QuantidadeMaxima); }
			set { SetProperty(() => QuantidadeMaxima, value); }
		}

		public Int32 Minimo
		{
			get { return GetProperty(() => Minimo); }
			set { SetProperty(() => Minimo, value); }
		}

		public Int32 Maximo
		{
			get { return GetProperty(() => Maximo); }
			set { SetProperty(() => Maximo, value); }
		}

		public Boolean FocoNaDescricaoTela
		{
			get { return GetProperty(() => FocoNaDescricaoTela); }
			set { SetProperty(() => FocoNaDescricaoTela, value); }
		}

		public Boolean FocoNaBuscaProduto
		{
			get { return GetProperty(() => FocoNaBuscaProduto); }
			set { SetProperty(() => FocoNaBuscaProduto, value); }
		}

		public String InformacaoPesquisa
		{
			get { return GetProperty(() => InformacaoPesquisa); }
			set { SetProperty(() => InformacaoPesquisa, value); }
		}

		public Boolean UtilizarItemMaiorValor
		{
			get { return GetProperty(() => UtilizarItemMaiorValor); }
			set { SetProperty(() => UtilizarItemMaiorValor, value); }
		}

		private void RemoverItem(ItemAdicionalMenuRapidoDto obj)
		{
			Itens.Remover(obj);
			// Removing an item leaves the Itens reference unchanged, so change notification is
			// raised by hand to refresh bindings.
			RaisePropertyChanged(() => Itens);
		}

		/// <summary>
		/// Looks up the product referenced by the add-on and shows its internal code, stock
		/// description and characteristic in a dialog. The lookup and dialog are handed to
		/// ThreadPrincipal.Executar from a background task.
		/// </summary>
		private Task CopiarProdutoEmpresaReferenciaItem(ItemAdicionalMenuRapidoDto obj)
		{
			return Task.Factory.StartNew(() =>
			{
				ThreadPrincipal.Executar(() =>
				{
					var produtoServicoEmpresa = DadosSistema.GetService()
						.Canal<IProdutoServicoModuleService, IEnumerable<ProdutoServicoEmpresaDto>>(service => service.ObterProdutoServicoEmpresaPorId(new String[] { obj.ProdutoEmpresaReferencia })).FirstOrDefault();
					DialogoFactory.MostrarDialogoConfirma(
						String.Format("Código interno: {0}\n", produtoServicoEmpresa.ProdutoServico.CodigoInterno) +
						String.Format("Descrição no estoque: {0}\n", produtoServicoEmpresa.ProdutoServico.Descricao) +
						String.Format("Característica: {0}", produtoServicoEmpresa.ProdutoServico.Caracteristica),
						false, HorizontalAlignment.Left);
				});
			});
		}

		/// <summary>
		/// Builds the add-on from the selected product and the typed description and quantities. It
		/// then clears those inputs so the next add starts empty.
		/// </summary>
		private void Adicionar()
		{
			Itens.Adicionar(new ItemAdicionalMenuRapidoDto()
				{
					ProdutoEmpresaReferencia = ProdutoEmpresa.Id,
					DescricaoTela = DescricaoTela,
					QuantidadeMinima = QuantidadeMinima,
					QuantidadeMaxima = QuantidadeMaxima
				});
			DescricaoTela = String.Empty;
			InformacaoPesquisa = String.Empty;
			ProdutoEmpresa = null;
			QuantidadeMinima = 0;
			QuantidadeMaxima = 0;

			RaisePropertyChanged(() => Itens);
			// Flipped rather than set, so the value changes on every add.
			FocoNaBuscaProduto = !FocoNaBuscaProduto;
		}

		private Boolean PodeAdicionar()
		{
			return !String.IsNullOrWhiteSpace(DescricaoTela) && ProdutoEmpresa.IsNotNull();
		}

		/// <summary>
		/// Turns the typed text into a search. With "3*789" the text after the asterisk, "789", is
		/// used. A barcode that yields an internal code replaces the text. Empty text skips the
		/// service and sends an empty result onward. Any error clears the search text and is shown
		/// in a dialog.
		/// </summary>
		private async void PesquisarProduto()
		{
			try
			{
				String informacao = InformacaoPesquisa.ToStringEmptyWhenNull();
				if (informacao.Contains("*"))
				{
					informacao = informacao.Split('*')[1].ToStringEmptyWhenNull();
				}

				String codigoInterno = ProcessarCodigoDeBarrasService.RetornarCodigoInternoDoCodigoBarras(informacao);

				var objetoPesquisa = new PesquisaDto
				{
					Informacao = new PesquisaProdutoServicoDto
					{
						Informacao = codigoInterno.IsNotNull() ? codigoInterno : informacao
					},
					Pagina = 1,
					Tamanho = 100
				};

				if (!informacao.IsNullOrEmpty())
				{
					var resultado = await DadosSistema.GetService()
						.Canal<IProdutoServicoModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisa));

					this.ProcessarRetornoPesquisa(resultado.Lista.OfType<ProdutoServicoEmpresaDto>(), informacao);
				}
				else
				{
					this.ProcessarRetornoPesquisa(new List<ProdutoServicoEmpresaDto>(), informacao);
				}
			}
			catch (Exception exception)
			{
				InformacaoPesquisa = String.Empty;
				DialogoFactory.MostrarDialogoConfirma(exception.Message, false, HorizontalAlignment.Center);
			}
		}

		/// <summary>
		/// Exactly one result selects that product directly. Zero or several results open
		/// ProdutoServicoListaView with the search text, and the user's choice comes back through
		/// CallbackSelecaoProdutoServicoCommandParameter.
		/// </summary>
		private void ProcessarRetornoPesquisa(IEnumerable<ProdutoServicoEmpresaDto> resultado, String informacaoPesquisa)
		{
			var resultadoList = resultado.ToListEmptyWhenNull();

			if (resultadoList.Count == 1)
			{
				this.SelecionouProdutoServico(resultadoList.FirstOrDefault());
			}
			else
			{
				ProdutoServicoCommandParameter = new SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>>("ProdutoServicoListaView", this.CallbackSelecaoProdutoServicoCommandParameter, true);
				ProdutoServicoCommandParameter.Parametros.Add("InformacaoPesquisa", informacaoPesquisa);

				_navegar.Navegar("ProdutoServicoListaView", (navigationResult) => { }, ProdutoServicoCommandParameter.Parametros);
			}
		}

		public SelecaoCommandParameter<IEnumerable<ProdutoServicoEmpresaDto>> ProdutoServicoCommandParameter { get; set; }

		/// <summary>
		/// With more than one product chosen, each is validated and turned into an add-on directly.
		/// Rejected ones are reported and skipped, so three picks with one fuel product add two
		/// items. With one or none, the choice only fills the inputs, and Adicionar must still be
		/// used.
		/// </summary>
		protected void CallbackSelecaoProdutoServicoCommandParameter(IEnumerable<ProdutoServicoEmpresaDto> produtosServicos)
		{
			if (produtosServicos.Count() > 1)
			{
				var itens = new Lista<ItemAdicionalMenuRapidoDto>();

				foreach (var x in produtosServicos)
				{
					try
					{
						// These checks match SelecionouProdutoServico, but a failure here throws
						// so the catch below can report it and move to the next product.
						if (x.ProdutoServico.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Combustivel)
						{
							throw new Exception("Selecione um produto que não seja do tipo 'Combustível'!");
						}

						if (!x.ProdutoEmpresa.Is<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDtoNull>() && !x.ProdutoEmpresa.To<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto>().Estoque.IsNormal)
						{
							throw new Exception("Selecione um produto com estoque do tipo 'Normal'!");
						}

						if (!x.Vendavel)
						{
							throw new Exception("Selecione um produto 'Vendável'!");
						}

						// Bulk-added items take the product's own description as screen text and
						// share the current per-add-on quantities.
						itens.Adicionar(new ItemAdicionalMenuRapidoDto()
							{
								ProdutoEmpresaReferencia = x.Id,
								DescricaoTela = x.ProdutoServico.Descricao,
								QuantidadeMinima = QuantidadeMinima,
								QuantidadeMaxima = QuantidadeMaxima
							});
					}
					catch (Exception exception)
					{
						HelperException.ShowLastException(exception, "", false, false);
					}
				}

				Itens.Adicionar(itens.Itens);

				DescricaoTela = String.Empty;
				InformacaoPesquisa = String.Empty;
				ProdutoEmpresa = null;
				QuantidadeMinima = 0;
				QuantidadeMaxima = 0;

				RaisePropertyChanged(() => Itens);
				FocoNaBuscaProduto = !FocoNaBuscaProduto;
			}
			else
			{
				this.SelecionouProdutoServico(produtosServicos.FirstOrDefault());
			}
		}

		/// <summary>
		/// Rejects fuel products, non-Normal stock and non-sellable products, in that order. The
		/// first failure shows a dialog and leaves the current selection untouched.
		/// </summary>
		protected void SelecionouProdutoServico(ProdutoServicoEmpresaDto produtoServicoEmpresa)
		{
			if (produtoServicoEmpresa.ProdutoServico.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Combustivel)
			{
				DialogoFactory.MostrarDialogoConfirma("Selecione um produto que não seja do tipo 'Combustível'!", false, HorizontalAlignment.Center);
				return;
			}

			// The stock check applies only when ProdutoEmpresa is not the ProdutoEmpresaDtoNull
			// variant.
			if (!produtoServicoEmpresa.ProdutoEmpresa.Is<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDtoNull>() && !produtoServicoEmpresa.ProdutoEmpresa.To<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoEmpresaDto>().Estoque.IsNormal)
			{
				DialogoFactory.MostrarDialogoConfirma("Selecione um produto com estoque do tipo 'Normal'!", false, HorizontalAlignment.Center);
				return;
			}

			if (!produtoServicoEmpresa.Vendavel)
			{
				DialogoFactory.MostrarDialogoConfirma("Selecione um produto 'Vendável'!", false, HorizontalAlignment.Center);
				return;
			}

			ProdutoEmpresa = produtoServicoEmpresa;

			InformacaoPesquisa = ProdutoEmpresa.ToText;
			// DescricaoTela is prefilled from the product description through CopiarTexto(190),
			// and focus moves from the search box to that field.
			DescricaoTela = ProdutoEmpresa.ProdutoServico.Descricao.CopiarTexto(190);
			FocoNaBuscaProduto = false;
			FocoNaDescricaoTela = true;
		}

		/// <summary>
		/// Must be called to persist edits. Ordem is rebuilt from list position, so the third item
		/// gets 3 whatever its earlier value, and then the list and group limits are copied to
		/// every menu item.
		/// </summary>
		public void Gravar()
		{
			foreach (var item in Itens.Itens)
			{
				item.Ordem = Itens.Indice(item) + 1;
			}

			foreach (var itemMenu in _itens)
			{
				itemMenu.Dto.Adicionais = Itens.Itens.ToListEmptyWhenNull();
				itemMenu.Dto.QuantidadeMinima = Minimo;
				itemMenu.Dto.QuantidadeMaxima = Maximo;
				itemMenu.Dto.UtilizarItemMaiorValor = UtilizarItemMaiorValor;
			}
		}

		public ICommand AdicionarCommand { get; set; }

		public ICommand MoverParaCimaCommand { get; set; }

		public ICommand MoverParaBaixoCommand { get; set; }

		public ICommand RemoverItemCommand { get; set; }

		public ICommand CopiarProdutoEmpresaReferenciaItemCommand { get; set; }

		public ICommand PesquisarProdutoServicoCommand { get; set; }

		public override void Dispose()
		{
			// The add-on list is disposed before the base class.
			Itens.Dispose();

			base.Dispose();
		}
	}
}
