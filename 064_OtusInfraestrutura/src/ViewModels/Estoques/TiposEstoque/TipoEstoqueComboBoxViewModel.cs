/*
 * Builds the combo-box lists of stock types (grade, serial, lot) that a product's stock can use,
 * plus the view model that edits a product's grades. The generic combo adds options only when the
 * current user can run functions of the listed profiles. A null-object DTO, or one that allows
 * initial stock, gets fresh grade and serial options; any other DTO gets only the option matching
 * its own type. Afterwards the option whose Descricao equals the DTO's text is selected, otherwise
 * the first one. The grade view model's command parameter opens a selection and, on return, copies
 * grades and quantity back, checks stock limits and refreshes bindings.
 */
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais;
using System;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque
{
    public class TipoEstoqueComboBoxViewModel<TViewModelSerial, TViewModelGrade, TViewModelLote> :
		TipoEstoqueNormalComboBoxViewModel where TViewModelSerial : SerialViewModelBase
		where TViewModelGrade : GradePrincipalViewModelBase
		where TViewModelLote : LotesViewModel.LoteViewModelBase
	{
		public TipoEstoqueComboBoxViewModel(EstoqueDto estoqueDto) : base(estoqueDto)
		{
			if (DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)))
			{
				if (HelperObject.Is<EstoqueDtoNull>(estoqueDto) || estoqueDto.PodeAdicionarEstoqueInicial)
				{
					// Exact-type checks feed a blank EstoqueGradeDto unless the DTO is precisely a
					// grade DTO, so a serial DTO never backs the grade option (and the reverse on
					// the next line).
					AdicionarProjetar(new Grade<TViewModelGrade>(HelperObject.Is<EstoqueDtoNull>(estoqueDto) || !HelperObject.IsExactlyObject<EstoqueGradeDto>(estoqueDto) ? new EstoqueGradeDto() : estoqueDto));
					AdicionarProjetar(new Serial<TViewModelSerial>(HelperObject.Is<EstoqueDtoNull>(estoqueDto) || !HelperObject.IsExactlyObject<EstoqueSerialDto>(estoqueDto) ? new EstoqueSerialDto() : estoqueDto));
				}
				else if (HelperObject.Is<EstoqueLoteDto>(estoqueDto))
					AdicionarProjetar(new Lote<TViewModelLote>(estoqueDto as EstoqueLoteDto));
				else if (HelperObject.Is<EstoqueGradeDto>(estoqueDto))
					AdicionarProjetar(new Grade<TViewModelGrade>(estoqueDto as EstoqueGradeDto));
				else if (HelperObject.Is<EstoqueSerialDto>(estoqueDto))
					AdicionarProjetar(new Serial<TViewModelSerial>(estoqueDto as EstoqueSerialDto));
			}

			// Selection runs even when the permission check added nothing.
			if (HelperObject.IsExactlyObject<EstoqueLoteDto>(estoqueDto)) Posicionar(x => x.Descricao.Equals(estoqueDto.ToText));
			else if (HelperObject.IsExactlyObject<EstoqueGradeDto>(estoqueDto)) Posicionar(x => x.Descricao.Equals(estoqueDto.ToText));
			else if (HelperObject.IsExactlyObject<EstoqueSerialDto>(estoqueDto)) Posicionar(x => x.Descricao.Equals(estoqueDto.ToText));
			else PosicionarNoPrimeiro();
		}
	}

	public class TipoEstoqueGradeViewModel<TViewModel> : TipoEstoqueBaseViewModel<TViewModel> where TViewModel : GradePrincipalViewModelBase
	{
		public TipoEstoqueGradeViewModel(EstoqueGradeDto estoqueDto) : base(estoqueDto)
		{
		}

		private EstoqueGradeDto Estoque => Dto as EstoqueGradeDto;

		/// <summary>
		/// Counts this DTO's grades, falling back to the company stock's grades when there are
		/// none, and to 0 when that DTO is missing or not a grade DTO. Example: 0 own grades and 3
		/// company grades give "Grades cadastradas: 3".
		/// </summary>
		public override string Descricao => $"Grades cadastradas: {(Estoque.Grades.Any() ? Estoque.Grades.Count() : (_estoqueProdutoEmpresa as EstoqueGradeDto)?.Grades.Count() ?? 0)}";

		public override string Titulo => "Grades";

		public override MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ISelecaoCommandParameter ObterCommandParameter()
		{
			return new MelriRa.Infrastructure.Crosscutting.Mvvm.Commands.SelecaoViewModelCommandParameter<EstoqueGradeDto>("GradeFichaView", estoqueGradeDto =>
			{
				// Cadastro, entrada-inclusão and ajuste screens keep every returned grade; any
				// other screen keeps only grades whose stock quantity is above zero.
				Estoque.Grades = HelperObject.Is<GradePrincipalCadastroViewModel>(ViewModel) ||
								 HelperObject.Is<GradePrincipalEntradaInclusaoViewModel>(ViewModel) ||
								 HelperObject.Is<GradePrincipalAjusteEstoqueViewModel>(ViewModel) ? estoqueGradeDto.Grades : estoqueGradeDto.Grades.Where(x => x.Estoque.Quantidade > 0);

				Quantidade = estoqueGradeDto.Quantidade;

				// Runs after Quantidade is updated so the min/max alerts use the new quantity.
				VerificarEstoque(ViewModel);

				SetarQuantidade?.Invoke();

				// Refreshes the count text and rebuilds the command parameter so it carries the
				// updated DTO.
				RaisePropertyChanged(() => Descricao);
				RaisePropertyChanged(() => EstoqueCommandParameter);
			}, nameof(GradePrincipalViewModelBase), ViewModel, true);
		}
	}

	/// <summary>
	/// The base constructor, including its own selection, runs first; the lot option is then
	/// appended.
	/// </summary>
	public class TipoEstoqueLoteComboBoxViewModel: TipoEstoqueComboBoxViewModel<SeriaisViewModel.SerialCadastroViewModel, GradePrincipalCadastroViewModel, LotesViewModel.LoteCadastroViewModel>
	{
		public TipoEstoqueLoteComboBoxViewModel(EstoqueDto estoqueDto) : base(estoqueDto)
		{
			if (HelperObject.Is<EstoqueDtoNull>(estoqueDto) || estoqueDto.PodeAdicionarEstoqueInicial)
				this.AdicionarProjetar(new Lote<LotesViewModel.LoteCadastroViewModel>(HelperObject.Is<EstoqueDtoNull>(estoqueDto) || !HelperObject.IsExactlyObject<EstoqueLoteDto>(estoqueDto) ? new EstoqueLoteDto() : estoqueDto));

			// Overrides whatever the base selected, always choosing the first option.
			PosicionarNoPrimeiro();
		}
	}
}
