/*
 * View model for the variations of a Shopee listing. It builds one row per variation, either from
 * the parent listing's grid stock or from the variations already saved in the DTO, and derives one
 * image slot per distinct column. It follows the parent view model's product, price and flag
 * events, and reports row price changes back through AlterouPrecoVariacoesEvent. AtualizarDto
 * writes the rows back into the DTO, taking each row's image from its column's slot. For a listing
 * already on Shopee it also loads the remote models and links rows to them by SKU.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.AnunciosShopee.ViewModels.Variacoes;
using ModelDto = MelriRa.Application.Main.Dto.Shopees.ModelDto;

namespace Otus.Modulo.AnunciosShopee.ViewModels
{

	public class AnuncioShopeeVariacaoViewModel : ViewModelDtoBase<AnuncioDto>
	{
		private readonly AnuncioShopeeViewModel _anuncioViewModel;
        /// <summary>
        /// Set first in Dispose and checked after each await, so an async load that finishes late
        /// does not update a disposed instance.
        /// </summary>
        private bool _descartado;

		/// <summary>
		/// Carries the price shared by every row, or 0 when the rows differ.
		/// </summary>
		public event EventHandler<decimal>? AlterouPrecoVariacoesEvent;

		public Lista<VariacoesViewModel> Variacoes { get; protected set; } = new Lista<VariacoesViewModel>();

		/// <summary>
		/// Subscribes to the parent's events, which Dispose must undo, then builds rows from the
		/// parent's current stock.
		/// </summary>
		public AnuncioShopeeVariacaoViewModel( AnuncioDto dto, AnuncioShopeeViewModel AnuncioViewModel ) : base( dto )
		{
			InverterLinhaColunaCommand = new DelegateCommand(InverterLinhaColuna);

			_anuncioViewModel = AnuncioViewModel;
			_anuncioViewModel.AlterouProdutoEvent += AlterouProdutoEvent;
			_anuncioViewModel.AlterouPrecoEvent += AlterouPrecoEvent;
			_anuncioViewModel.AlterouUtilizaInformacaoCadatroEvent += AlterouUtilizaInformacaoCadatroEvent;

			ModelsShopee = new List<ModelShopeeItem>();

			CriarLinhasColunas(_anuncioViewModel.Estoque);
			UtilizaInformacaoCadastro = _anuncioViewModel.UtilizarInformacaoCadastroSincronismo;
		}

		private void AlterouPrecoEvent(object? sender, decimal preco)
		{
			Variacoes.Itens.ForEach(x => x.Preco = preco);
		}

		/// <summary>
		/// Clears the rows first, because CriarLinhasColunas only appends to them.
		/// </summary>
		private void AlterouProdutoEvent( object? sender, EstoqueDto estoque )
		{
			Variacoes.Limpar();

			CriarLinhasColunas(estoque);
			RaisePropertiesChanged(() => Valid, () => Pendencies);
		}

		private void AlterouUtilizaInformacaoCadatroEvent( object? sender, bool utilizaInformacaoCadastro )
		{
			UtilizaInformacaoCadastro = utilizaInformacaoCadastro;
		}

		public bool UtilizaInformacaoCadastro
		{
			get => GetProperty( () => UtilizaInformacaoCadastro );
			set => SetProperty( () => UtilizaInformacaoCadastro, value );
		}

		protected virtual void OnAlterouPrecoVariacoesEvent( decimal e )
		{
			AlterouPrecoVariacoesEvent?.Invoke(this, e);
		}

		/// <summary>
		/// Swaps each row's line and column and reverses its index pair, so [2,1] becomes [1,2].
		/// The old image slots are detached before new slots are built from the new columns. The
		/// new slots carry only the column, so images chosen earlier are not kept.
		/// </summary>
		private void InverterLinhaColuna()
		{
			foreach (var variacao in Variacoes.Itens)
			{
				var tmp = variacao.Linha;

				variacao.Linha = variacao.Coluna;
				variacao.Coluna = tmp;
				variacao.Variacao = variacao.Variacao.Reverse();
			}

			ImagensVariacoes.ForEach(x => x.ImagemAlterada -= ImagensOnPropertyChanged);
			ImagensVariacoes = Variacoes.Itens.DistinctBy(x => x.Coluna).Select(x => new ImagensVariacoesViewModel { Coluna = x.Coluna }).ToList();
			ImagensVariacoes.ForEach(x => x.ImagemAlterada += ImagensOnPropertyChanged);
		}

		/// <summary>
		/// Only grid stock (EstoqueGradeDto) adds rows, and Grades must not be empty because
		/// First() is read before the loop. The Y index goes up each time the line description
		/// changes and X restarts at 0, so grades are expected to be grouped by line.
		/// </summary>
		private void CriarLinhasColunas( EstoqueDto estoque )
		{
			if (estoque is EstoqueGradeDto grade)
			{
				var unica = grade.Grades.Select( g => g.Coluna.Descricao ).Distinct().Count() == 1;
				var variacaoY = 0;
				var variacaoX = 0;
				var linha = grade.Grades.First().Linha.Descricao;

				foreach (var g in grade.Grades)
				{
					if (g.Linha.Descricao != linha)
					{
						linha = g.Linha.Descricao;
						variacaoY++;
						variacaoX= 0;
					}

					// Index pair is [X,Y]; for A/P, A/M, B/P, B/M this gives [0,0], [1,0], [0,1],
					// [1,1]. When every grade has the same column description, only X is kept.
					var variacao = !unica ? new List<int> { variacaoX, variacaoY } : new List<int> { variacaoX };

					Variacoes.Adicionar(new VariacoesViewModel
					{
						Sku = g.Estoque.Id,
						Nome = $"{g.Linha.Descricao} {g.Coluna.Descricao}",
						CodigoBarras = g.CodigoBarras,
						Preco = Dto.Preco,
						QuantidadeDisponivel = g.Estoque.Quantidade.ToInt(),
						Linha = g.Linha.Descricao,
						Coluna = g.Coluna.Descricao,
						Variacao = variacao,
					});

					variacaoX++;
				}
			}

			// One image slot per distinct column, so all rows in a column share one image.
			ImagensVariacoes = Variacoes.Itens.DistinctBy(x => x.Coluna).Select(x => new ImagensVariacoesViewModel { Coluna = x.Coluna }).ToList();
			ImagensVariacoes.ForEach(x => x.ImagemAlterada += ImagensOnPropertyChanged);

			Variacoes.Itens.ForEach(x => x.PrecoAlterado += VariacoesPrecoOnPropertyChanged);
			RaisePropertiesChanged(() => Valid, () => Pendencies);
		}

		private void VariacoesPrecoOnPropertyChanged(object? sender, EventArgs e)
		{
			RaisePropertiesChanged(() => Valid, () => Pendencies, () => ErrorMessage);

			// Prices 10 and 10 give 10; prices 10 and 12 give 0. With no rows the distinct count
			// is 0, which also gives 0.
			var preco = Variacoes.Itens.DistinctBy(x => x.Preco).Count() == 1 ? Variacoes.Itens.FirstOrDefault()?.Preco ?? 0 : 0;
			OnAlterouPrecoVariacoesEvent(preco);
		}

		private void ImagensOnPropertyChanged(object? sender, EventArgs e)
		{
			RaisePropertiesChanged(() => Valid, () => Pendencies);
		}

		public List<ImagensVariacoesViewModel> ImagensVariacoes
		{
			get => GetProperty(() => ImagensVariacoes);
			set => SetProperty(() => ImagensVariacoes, value);
		}

		/// <summary>
		/// Rebuilds the rows from the saved DTO. Each column's slot takes the image of that
		/// column's first row. This method is async void, so the model load finishes after it
		/// returns, and validity is only raised if the instance is still alive by then.
		/// </summary>
		public override async void ProjectedAsViewModel()
		{
			foreach (var variacao in Dto.Variacoes)
			{
				Variacoes.Adicionar(new VariacoesViewModel
				{
					Id = variacao.Id,
					Sku = variacao.Sku,
					Nome = variacao.Nome,
					CodigoBarras = variacao.CodigoBarras,
					Linha = variacao.Linha,
					Coluna = variacao.Coluna,
					Variacao = variacao.Variacao,
					Preco = variacao.Preco,
					QuantidadeDisponivel = variacao.QuantidadeDisponivel,
					IdImagem = variacao.IdImagem,
					UrlImagem = variacao.UrlImagem,
					ModelIdShopee = variacao.ModelIdShopee,
				});
			}

			ImagensVariacoes = Variacoes.Itens.DistinctBy(x => x.Coluna).Select(x => new ImagensVariacoesViewModel { Coluna = x.Coluna, IdImagem = x.IdImagem, UrlImagem = x.UrlImagem }).ToList();
			ImagensVariacoes.ForEach(x => x.ImagemAlterada += ImagensOnPropertyChanged);
			Variacoes.Itens.ForEach(x => x.PrecoAlterado += VariacoesPrecoOnPropertyChanged);

			await CarregarModelsShopee();

			if (!_descartado)
				RaisePropertiesChanged(() => Valid, () => Pendencies);
		}

		/// <summary>
		/// Each row's image comes from the slot with the same column. A missing slot or a null
		/// image becomes an empty string.
		/// </summary>
		public override void AtualizarDto<T>( ref T dto )
		{
			var objDto = dto as AnuncioDto;
			var novaLista = new List<ModelDto>();

			foreach (var variacao in Variacoes.Itens)
			{
				novaLista.Add(new ModelDto
				{
					Id = variacao.Id,
					Sku = variacao.Sku,
					Nome = variacao.Nome,
					CodigoBarras = variacao.CodigoBarras,
					Linha = variacao.Linha,
					Coluna = variacao.Coluna,
					Variacao = variacao.Variacao,
					Preco = variacao.Preco,
					QuantidadeDisponivel = variacao.QuantidadeDisponivel,
					IdImagem = ImagensVariacoes.FirstOrDefault(x => x.Coluna == variacao.Coluna)?.IdImagem.ToStringEmptyWhenNull(),
					UrlImagem = ImagensVariacoes.FirstOrDefault(x => x.Coluna == variacao.Coluna)?.UrlImagem.ToStringEmptyWhenNull(),
					ModelIdShopee = variacao.ModelIdShopee,
				});
			}

			objDto.Variacoes = novaLista;

			base.AtualizarDto(ref objDto);
		}

		/// <summary>
		/// Valid when every slot has an image or none does. With zero slots both checks are true; a
		/// null slot list makes it false.
		/// </summary>
		public override bool Valid => ImagensVariacoes?.All(x => !x.IdImagem.IsNullOrEmpty()) is true || ImagensVariacoes?.All(x => x.IdImagem.IsNullOrEmpty()) is true;

		public override string[] Pendencies
		{
			get
			{
				if (!Valid)
					return new[] { "Devem ser selecionadas todas as imagens para as variações ou deixar todas em branco." };

				return new string[0];
			}
		}

		/// <summary>
		/// Shown whenever prices are not all equal, which also includes the case of no rows, since
		/// the distinct count is then 0.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				if (Variacoes.Itens.DistinctBy(x => x.Preco).Count() != 1)
					return "Caso os preços não forem iguais as opção de atacado ficarão indisponíveis.";

				return string.Empty;
			}
		}

		/// <summary>
		/// Unsubscribes from both the parent and the child rows so the parent's events no longer
		/// reach this instance.
		/// </summary>
		public override void Dispose()
		{
            _descartado = true;

            _anuncioViewModel.AlterouProdutoEvent -= AlterouProdutoEvent;
			_anuncioViewModel.AlterouPrecoEvent -= AlterouPrecoEvent;
			_anuncioViewModel.AlterouUtilizaInformacaoCadatroEvent -= AlterouUtilizaInformacaoCadatroEvent;
			Variacoes.Itens.ForEach(x => x.PrecoAlterado -= VariacoesPrecoOnPropertyChanged);
			ImagensVariacoes?.ForEach(x => x.ImagemAlterada -= ImagensOnPropertyChanged);

			Variacoes.Dispose();

			base.Dispose();
		}

		public class ModelShopeeItem
		{
			public long ModelId { get; set; }
			public string Descricao { get; set; }
		}

		public List<ModelShopeeItem> ModelsShopee
		{
			get => GetProperty(() => ModelsShopee);
			set => SetProperty(() => ModelsShopee, value);
		}

		/// <summary>
		/// Runs only for a listing already published (IdShopee not 0) that has a grid. Any
		/// exception is shown to the user instead of being thrown.
		/// </summary>
		private async Task CarregarModelsShopee()
		{
			if (Dto.IdShopee == 0 || !Dto.PossuiGrade)
				return;

		try
			{
				var retorno = await DadosSistema.GetShopeeApiService().ObterVariacoesAsync(Dto.IdShopee);
				if (_descartado) return;

				var variacoes = retorno.response?.model;
				if (variacoes == null) return;

				// The "Nenhum" option uses ModelId 0, the same value that marks a row as not
				// linked.
				var lista = new List<ModelShopeeItem>
				{
					new ModelShopeeItem { ModelId = 0, Descricao = "Nenhum" }
				};
				// A model without a name is listed by its id.
				lista.AddRange(variacoes.Select(m => new ModelShopeeItem
				{
					ModelId = m.model_id,
					Descricao = string.IsNullOrEmpty(m.model_name) ? m.model_id.ToString() : m.model_name!
				}));
				ModelsShopee = lista;

				// Maps each non-empty SKU to a model id. When several models share a SKU, the
				// first one wins.
				var porSku = variacoes
					.Where(m => !string.IsNullOrEmpty(m.model_sku))
					.GroupBy(m => m.model_sku!)
					.ToDictionary(g => g.Key, g => g.First().model_id);

				// Fills only rows that are still unlinked (0), so links already chosen are kept.
				Variacoes.Itens.ForEach(v =>
				{
					if (v.ModelIdShopee == 0 && porSku.ContainsKey(v.Sku))
						v.ModelIdShopee = porSku[v.Sku];
				});
			}
			catch (Exception e)
			{
				HelperException.ShowLastException(e);
			}
		}

		public ICommand InverterLinhaColunaCommand { get; set; }
	}
}
