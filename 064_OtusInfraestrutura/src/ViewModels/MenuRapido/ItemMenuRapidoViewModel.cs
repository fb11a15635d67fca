/*
 * Builds the display state for one quick-menu item from its domain entity: an upper-cased caption,
 * a picture decompressed from the product or service image, the list of add-on groups and the list
 * of components. The constructor turns each visible menu group into a group view model according
 * to its type. Optional groups get their sellable add-ons, bonus groups get their bonuses, and
 * preset groups get their selected observations; the groups are then sorted by order. The
 * customer's choices are attached later through the three chaining Adicionar methods, each of
 * which replaces its collection rather than appending to it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Imaging;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.Restaurante;
using DevExpress.Mvvm;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
	public class ItemMenuRapidoViewModel : BindableBase
	{
		#region CTOR

		/// <summary>
		/// Starts as an empty sequence so callers can enumerate it before any selection is
		/// attached; outside code sets it only through AdicionarItemSelecionados.
		/// </summary>
		public IEnumerable<ItemMenuRapidoAdicionalViewModel> AdicionaisSelecionados
		{
			get; protected set; 
		} = Enumerable.Empty<ItemMenuRapidoAdicionalViewModel>();

		public IEnumerable<ObservacaoViewModel> ObservacoesSelecionados
		{
			get; protected set;
		} = Enumerable.Empty<ObservacaoViewModel>();

		public IEnumerable<ItemMenuRapidoComponenteViewModel> ComponentesRemovidos
		{
			get; protected set;
		} = Enumerable.Empty<ItemMenuRapidoComponenteViewModel>();

		public ItemMenuRapidoViewModel(ItemMenuRapido itemMenuRapido, Impressora impressora, string menuRapidoDescricao)
		{
			MenuRapidoDescricao = menuRapidoDescricao;
			ItemMenuRapido = itemMenuRapido;
			Impressora = impressora;
			// Impressora comes from the owning menu while ImpressoraProduto comes from the item's
			// own product record, so both printers stay available.
			ImpressoraProduto = itemMenuRapido.ProdutoServicoEmpresa?.Impressora;
			Descricao = itemMenuRapido.DescricaoTela.ToUpper();

			// Products and services keep their image on different types, so the item is tested for
			// Produto first; in either branch a missing image leaves Foto null.
			Foto = itemMenuRapido.ProdutoServicoEmpresa.ProdutoServico.Is<Produto>() ? itemMenuRapido.ProdutoServicoEmpresa.ProdutoServico.To<Produto>()?.Imagem
				?.Decompress()?.ToBitmapSource() : itemMenuRapido.ProdutoServicoEmpresa.ProdutoServico.To<Servico>()?.Imagem?.Decompress()?.ToBitmapSource();

			GruposAdicionais = new Lista<ItemMenuRapidoGrupoAdicionalViewModel>();

			// Optional groups keep only add-ons whose product is sellable, ordered by Ordem; their
			// minimum and maximum counts are what PainelMenuRapidoAdicionais checks on confirm.
			foreach (var grupo in itemMenuRapido.GruposMenu.Where(x => x.Visivel && x.GrupoMenu?.TipoGrupo == TipoGrupoMenu.Opcional))
			{
				GruposAdicionais.Adicionar(ItemMenuRapidoGrupoAdicionalViewModel.Criar()
																			 .ComDescricao(grupo.GrupoMenu.Descricao)
																			 .ComImagem(grupo.GrupoMenu.Imagem)
																			.ComOrdem(grupo.Ordem)
																			 .ComGrupoMenuReferencia(grupo.GrupoMenuReferencia)
																			 .ComTipoGrupoMenu(grupo.GrupoMenu.TipoGrupo)
																			 .ComQuantidadeMinima(grupo.QuantidadeMinima)
																		 .ComQuantidadeMaxima(grupo.QuantidadeMaxima)
																			 .Build()
																			 .AdicionarAdicionais(
																				 grupo.Adicionais
																					  .Where(x => x.ProdutoServicoEmpresa.Vendavel)
																					  .OrderBy(x => x.Ordem).Select(y => new ItemMenuRapidoAdicionalViewModel(y, grupo))));
			}

			// Bonus groups take their entries from Bonificacoes without the sellable filter
			// applied to optional groups.
			foreach (var grupo in itemMenuRapido.GruposMenu.Where(x => x.Visivel && x.GrupoMenu?.TipoGrupo == TipoGrupoMenu.Bonificacao))
			{
				GruposAdicionais.Adicionar(ItemMenuRapidoGrupoAdicionalViewModel.Criar()
																			.ComDescricao(grupo.GrupoMenu.Descricao)
																			.ComImagem(grupo.GrupoMenu.Imagem)
																			.ComOrdem(grupo.Ordem)
																			.ComTipoGrupoMenu(grupo.GrupoMenu.TipoGrupo)
																			.ComGrupoMenuReferencia(grupo.GrupoMenuReferencia)
																			.ComQuantidadeMinima(grupo.QuantidadeMinima)
																			.ComQuantidadeMaxima(grupo.QuantidadeMaxima)
																			.Build()
																			.AdicionarAdicionais(
																				grupo.Bonificacoes.OrderBy(x => x.Ordem).Select(y => new ItemMenuRapidoAdicionalViewModel(y, grupo))));
			}

			// Without any visible preset group, a placeholder preset group with no observations is
			// added; its order of int.MaxValue places it after any group with a smaller order once
			// sorted.
			if (itemMenuRapido.GruposMenu.Any(x => x.Visivel && x.GrupoMenu?.TipoGrupo == TipoGrupoMenu.Predefinicao))
			{
				foreach (var grupo in itemMenuRapido.GruposMenu.Where(x => x.Visivel && x.GrupoMenu?.TipoGrupo == TipoGrupoMenu.Predefinicao))
				{
					// Each observation is labelled with the group description, which
					// ResumoObservacoesAgrupadas later uses as its grouping key.
					GruposAdicionais.Adicionar(ItemMenuRapidoGrupoAdicionalViewModel.Criar()
																				.ComDescricao(grupo.GrupoMenu.Descricao)
																				.ComImagem(grupo.GrupoMenu.Imagem)
																				.ComOrdem(grupo.Ordem)
																				.ComTipoGrupoMenu(grupo.GrupoMenu.TipoGrupo)
																				.Build()
																				.AdicionarObservacoes(
																					grupo.PredefinicoesSelecionadas.Select(
																						y => new ObservacaoViewModel(grupo.GrupoMenu.Descricao, y))));
				}
			}
			else
			{
				GruposAdicionais.Adicionar(ItemMenuRapidoGrupoAdicionalViewModel.Criar()
																			.ComDescricao("Opções de personalização")
																			.ComOrdem(int.MaxValue)
																			.ComTipoGrupoMenu(TipoGrupoMenu.Predefinicao)
																			.Build());
			}

			// Groups were added type by type, so this sort by Ordem restores the configured order
			// before PosicionarNoPrimeiro is called.
			GruposAdicionais.Ordenar(x => x.Ordem);
			GruposAdicionais.PosicionarNoPrimeiro();

			Componentes = new Lista<ItemComponenteViewModel>();

			// One ItemComponenteViewModel is created per component of the entity.
			Componentes.Adicionar(itemMenuRapido.Componentes
											   .Select(componente => new ItemComponenteViewModel(componente)).ToListEmptyWhenNull());
			Componentes.PosicionarNoPrimeiro();

		}
		#endregion

		#region Propriedades
		public string Descricao
		{
			get
			{
				return GetProperty(() => Descricao);
			}
			set
			{
				// VerticalAlignment is derived from the caption, so its change is raised whenever
				// the caption is set.
				SetProperty(() => Descricao, value, () => RaisePropertyChanged(() => VerticalAlignment));
			}
		}

		public string VerticalAlignment
		{
			get
			{
				// A 41-character caption gives "Top" and a 40-character one gives "Center"; a null
				// caption also gives "Center".
				return Descricao.IsNotNull() && Descricao.Length > 40 ? "Top" : "Center";
			}
		}

		public BitmapSource Foto
		{
			get
			{
				return GetProperty(() => Foto);
			}
			set
			{
				SetProperty(() => Foto, value);
			}
		}

		public string MenuRapidoDescricao
		{
			get; set;
		}

		public ItemMenuRapido ItemMenuRapido
		{
			get; protected set;
		}
		public Impressora Impressora
		{
			get; protected set;
		}
		public Impressora ImpressoraProduto
		{
			get; protected set;
		}

		public Lista<ItemMenuRapidoGrupoAdicionalViewModel> GruposAdicionais
		{
			get; set;
		}

		public Lista<ItemComponenteViewModel> Componentes
		{
			get; set; 
		}
		#endregion

		#region Resumo das observacoes

		/// <summary>
		/// Builds one line per group description, e.g. observations "SEM SAL" and "BEM PASSADO" in
		/// group "Ponto" give "Ponto: SEM SAL, BEM PASSADO"; the query is rebuilt on each read and
		/// is empty when nothing is selected.
		/// </summary>
		public IEnumerable<string> ResumoObservacoesAgrupadas
		{
			get
			{
				if (ObservacoesSelecionados.IsNotNull() && ObservacoesSelecionados.Any())
				{
					return ObservacoesSelecionados.GroupBy(o => o.DescricaoGrupo)
						.Select(g => $"{g.Key}: {string.Join(", ", g.Select(o => o.Descricao))}");
				}

				return Enumerable.Empty<string>();
			}
		}
		#endregion

		#region Metodos
		/// <summary>
		/// Stores the sequence as given, replacing any earlier selection, and returns this instance
		/// so the calls can be chained.
		/// </summary>
		public ItemMenuRapidoViewModel AdicionarItemSelecionados(IEnumerable<ItemMenuRapidoAdicionalViewModel> adicionais)
		{
			AdicionaisSelecionados = adicionais;

			return this;
		}

		public ItemMenuRapidoViewModel AdicionarObservacoes(IEnumerable<ObservacaoViewModel> observacoes)
		{
			ObservacoesSelecionados = observacoes;

			return this;
		}

		public ItemMenuRapidoViewModel AdicionarComponentesRemovidos(IEnumerable<ItemMenuRapidoComponenteViewModel> componentesRemovidos)
		{
			ComponentesRemovidos = componentesRemovidos;

			return this;
		}
		#endregion
	}
}
