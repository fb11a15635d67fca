/*
 * Principal grade view model for stock entry. It opens on an add view when the Dto has no grades
 * and on an update view otherwise. Their add action swaps in an item sheet over a working copy
 * (_dtoEdicao). Save or cancel then always returns to an update view on that copy. The copy is
 * created on the first add and reused after that. GradeFichaViewModel reads its transient rows and
 * columns and feeds the service's result back through AtualizarLinhasColunas.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Estoques.Grades.GradesViewModel;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{
    public class GradePrincipalEntradaViewModel : GradePrincipalViewModelBase, IEstoqueEntrada
    {

        /// <summary>
        /// Null until the first add. Each later add, save and update view works on this same
        /// object.
        /// </summary>
        private EstoqueGradeDto _dtoEdicao;

        public GradePrincipalEntradaViewModel()
            : base(new EstoqueGradeDto())
        {

        }

        public GradePrincipalEntradaViewModel(EstoqueGradeDto dto)
            : base(dto)
        {

        }

        public override IFormulario CriarFormulario()
        {
            var produtoGradeViewModel = new GradePrincipalEntradaViewModel(Dto);
            produtoGradeViewModel.SetarEstoqueProdutoEmpresa(EstoqueProdutoEmpresa);
            return new GradeFormulario(produtoGradeViewModel);
        }

        public override void ProjectedAsViewModel()
        {
            // For example, a Dto with 0 grades opens the add view and one with 3 grades opens the
            // update view. After the first item is saved or cancelled, CriarViewModelAtualizar
            // always builds the update view.
            ViewModel = Dto.Grades.Any()
                            ? (ViewModelDtoBase<EstoqueGradeDto>)new GradeEntradaAtualizarViewModel(Dto, EstoqueProdutoEmpresa, AdicionarItemGrade)
                            : new GradeEntradaAdicionarViewModel(Dto, EstoqueProdutoEmpresa, AdicionarItemGrade);
            ViewModel.ProjectedAsViewModel();
        }

        void AdicionarItemGrade()
        {
            var linhasColunas = EstoqueProdutoEmpresa.LinhasColunas.ToListEmptyWhenNull().Union(Dto.LinhasColunas.ToListEmptyWhenNull());
            _dtoEdicao = _dtoEdicao ?? new EstoqueGradeDto { LinhasColunas = linhasColunas };
            // Lets the current view model write into, or replace through ref, the working copy
            // before the item sheet takes its place.
            ViewModel.AtualizarDto(ref _dtoEdicao);
            ViewModel = new ItemGradeFichaViewModel(_dtoEdicao, SalvarItemGrade, Cancelar, true);
            ViewModel.ProjectedAsViewModel();
        }

        void Cancelar()
        {
            CriarViewModelAtualizar();
        }

        void SalvarItemGrade(GradeDto gradeDto)
        {
            // Copies the sheet's edits into the working copy before rebuilding the update view.
            ViewModel.AtualizarDto(ref _dtoEdicao);
            CriarViewModelAtualizar();
        }

        void CriarViewModelAtualizar()
        {
            ViewModel = new GradeEntradaAtualizarViewModel(_dtoEdicao, EstoqueProdutoEmpresa, AdicionarItemGrade);
            ViewModel.ProjectedAsViewModel();
        }

        /// <summary>
        /// Virtual so the inclusion variant can return all sheet rows. Here only rows with
        /// IsTransient() true are returned, and nothing is returned before the first add.
        /// </summary>
        public virtual IEnumerable<LinhaColunaDto> ObterLinhasColunas()
        {
            return _dtoEdicao != null ? _dtoEdicao.LinhasColunas.Where(x => x.IsTransient()) : Enumerable.Empty<LinhaColunaDto>();
        }

        public void AtualizarLinhasColunas(IEnumerable<LinhaColunaDto> linhasColunas)
        {
            // The call is ignored unless the current view model is a GradeEntradaViewModel.
            var gradeAjusteEstoqueViewModel = ViewModel as GradeEntradaViewModel;
            if (gradeAjusteEstoqueViewModel.IsNull())
            {
                return;
            }
            gradeAjusteEstoqueViewModel.AtualizarLinhasColunas(linhasColunas);
        }

    }

}
