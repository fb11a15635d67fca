/*
 * Screen-level view models for a product's lots. The non-generic base holds the EstoqueLoteDto,
 * seeds the detail list with a copy of its lots, and in AtualizarDto writes the list's lots into
 * the given stock. The generic layer builds the list, the forms and the child screen by reflection
 * from its type arguments. The movement layer adds the company stock: it hands it to lists and new
 * screens and, for each form, prefers the registered lot with the same stock Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.DateTimeExecuctionBlock;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Factory;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Resources.Icones;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesFichaDetalhe;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesListaDetalhe;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel
{
	public class LoteViewModelBase : ViewModelDetalheBase<LoteDto, LoteListaManutencaoDetalhe, LoteFichaManutencaoDetalhe>, IViewModelPrincipal, IViewModelTitulo, IViewModelDtoBase, IViewModelBase, IEstoque

	{
		/// <summary>
		/// Set only through SetarEstoqueProdutoEmpresa; the as cast leaves it null for any stock
		/// that is not an EstoqueLoteDto.
		/// </summary>
		protected EstoqueLoteDto EstoqueProdutoEmpresa;

		public LoteViewModelBase()
			: base(new List<LoteDto>())
		{
		}

		public LoteViewModelBase(EstoqueLoteDto estoqueLoteDto)
			: base(new List<LoteDto>(estoqueLoteDto.Lotes))
		{
			EstoqueLoteDto = estoqueLoteDto;
		}

		public void SetarEstoqueProdutoEmpresa(EstoqueDto estoqueProdutoEmpresaDto)
		{
			EstoqueProdutoEmpresa = estoqueProdutoEmpresaDto as EstoqueLoteDto;
		}

		public EstoqueLoteDto EstoqueLoteDto
		{
			get;
		}

		public override void AtualizarDto<T>(ref T dto)
		{
			var tipoEstoque = dto as EstoqueLoteDto;
			if (HelperObject.IsNull(tipoEstoque))
			{
				return;
			}
			tipoEstoque.Lotes = ListaDetalheViewModel.Dtos;
		}

		public virtual IFormulario CriarFormulario()
		{
			throw new NotImplementedException();
		}

		public string ToTituloLista()
		{
			return "Lotes";
		}

		public string ToTituloFicha()
		{
			return "Lotes";
		}
	}

	public abstract class LoteViewModelBase<TLista, TFicha, T> : LoteViewModelBase
		 where TLista : LoteListaManutencaoDetalhe
		 where TFicha : LoteFichaManutencaoDetalhe
		 where T : LoteViewModelBase
	{
		protected LoteViewModelBase()
			: base(new EstoqueLoteDto())
		{
		}

		protected LoteViewModelBase(EstoqueLoteDto estoqueLoteDto)
			: base(estoqueLoteDto)
		{
		}

		public override IFormulario CriarFormulario()
		{
			return new LoteFormulario(CriarViewModelPrincipal());
		}

		protected virtual T CriarViewModelPrincipal()
		{
			// T needs a public constructor taking an EstoqueLoteDto; the new screen shares this
			// screen's EstoqueLoteDto.
			return Activator.CreateInstance(typeof(T), EstoqueLoteDto) as T;
		}

		public override void ProjectedAsViewModel()
		{
			ListaDetalheViewModel = (LoteListaManutencaoDetalhe)CriarListaDetalhe();
			ListaDetalheViewModel.ProjectedAsViewModel();
			RaisePropertyChanged(() => ListaDetalheViewModel);
		}

		protected virtual TLista CriarListaDetalhe()
		{
			return Activator.CreateInstance(typeof(TLista), Dto) as TLista;
		}

		protected override LoteFichaManutencaoDetalhe Instanciar(LoteDto dto)
		{
			// TFicha needs a public constructor taking only a LoteDto; each form is projected
			// before it is returned.
			var trace = Activator.CreateInstance(typeof(TFicha), dto) as TFicha;
			trace.ProjectedAsViewModel();
			return trace;
		}
	}

	public abstract class LoteMovimentacaoViewModelBase<TLista, TFicha, T> : LoteViewModelBase<TLista, TFicha, T>
		 where TLista : LoteListaManutencaoDetalhe<TFicha>
			 where TFicha : LoteFichaManutencaoDetalhe
				  where T : LoteViewModelBase
	{
		protected LoteMovimentacaoViewModelBase()
			: base(new EstoqueLoteDto())
		{
		}

		protected LoteMovimentacaoViewModelBase(EstoqueLoteDto estoqueLoteDto)
			: base(estoqueLoteDto)
		{
		}

		protected override T CriarViewModelPrincipal()
		{
			T estoqueMovimentacaoManutencaoViewModel = base.CriarViewModelPrincipal();
			// The child screen gets the same company stock, so its own forms can look up
			// registered lots.
			estoqueMovimentacaoManutencaoViewModel.SetarEstoqueProdutoEmpresa(EstoqueProdutoEmpresa);
			return estoqueMovimentacaoManutencaoViewModel;
		}

		protected LoteDto ObterLoteCadastrado(LoteDto dto)
		{
			// Matches on the stock Id and falls back to the given lot when nothing matches;
			// EstoqueProdutoEmpresa must be set first, or this throws.
			return EstoqueProdutoEmpresa.Lotes.FirstOrDefault(x => x.Estoque.Id == dto.Estoque.Id) ?? dto;
		}

		protected override LoteFichaManutencaoDetalhe Instanciar(LoteDto dto)
		{
			// Here TFicha needs a constructor taking a LoteDto and an EstoqueDto, as the entry and
			// exit forms have; the movement stock is always the incoming lot's own stock, even
			// when the registered lot is used.
			var trace = Activator.CreateInstance(typeof(TFicha), ObterLoteCadastrado(dto), dto.Estoque) as TFicha;
			trace.ProjectedAsViewModel();
			return trace;
		}

		protected override TLista CriarListaDetalhe()
		{
			// TLista needs a constructor taking the lot list and an EstoqueLoteDto, as the entry
			// and exit lists have.
			return Activator.CreateInstance(typeof(TLista), Dto, EstoqueProdutoEmpresa) as TLista;
		}
	}
}
