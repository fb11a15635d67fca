/*
 * Principal grade view model for stock adjustment. It first shows an update view; that view's add
 * action swaps in an item sheet that edits a working copy (_dtoEdicao). Save or cancel then
 * rebuilds the update view on that copy. The copy is created on the first add and reused
 * afterwards, so later adds keep building on it. GradeFichaViewModel reads its transient rows and
 * columns and pushes the service's answer back in.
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

    public class GradePrincipalAjusteEstoqueViewModel : GradePrincipalViewModelBase
    {

        /// <summary>
        /// Null until the first AdicionarItemGrade call. While null, ObterLinhasColunas yields
        /// nothing.
        /// </summary>
        private EstoqueGradeDto _dtoEdicao;

        public GradePrincipalAjusteEstoqueViewModel()
            : base(new EstoqueGradeDto())
        {

        }

        public GradePrincipalAjusteEstoqueViewModel(EstoqueGradeDto dto)
            : base(dto)
        {

        }

        public override IFormulario CriarFormulario()
        {
            // The form gets its own instance on the same Dto, so the stock-per-company data must
            // be copied into it.
            var produtoGradeViewModel = new GradePrincipalAjusteEstoqueViewModel(Dto);
            produtoGradeViewModel.SetarEstoqueProdutoEmpresa(EstoqueProdutoEmpresa);
            return new GradeFormulario(produtoGradeViewModel);
        }

        public override void ProjectedAsViewModel()
        {
            ViewModel = new GradeAjusteEstoqueAtualizarViewModel(Dto, EstoqueProdutoEmpresa, AdicionarItemGrade);
            ViewModel.ProjectedAsViewModel();
        }

        void AdicionarItemGrade()
        {
            // Merges the company stock rows and columns with the Dto's. A null list counts as
            // empty, and Union drops items the dto type considers equal.
            var linhasColunas = EstoqueProdutoEmpresa.LinhasColunas.ToListEmptyWhenNull().Union(Dto.LinhasColunas.ToListEmptyWhenNull());
            _dtoEdicao = _dtoEdicao ?? new EstoqueGradeDto { LinhasColunas = linhasColunas };
            // Passed by ref so the current view model can write into, or replace, the working copy
            // before it is swapped out.
            ViewModel.AtualizarDto(ref _dtoEdicao);
            ViewModel = new ItemGradeFichaViewModel(_dtoEdicao, SalvarItemGrade, Cancelar, true);
            ViewModel.ProjectedAsViewModel();
        }

        void Cancelar()
        {
            // Returns to the update view without first calling AtualizarDto on the item sheet.
            CriarViewModelAtualizar();
        }

        void SalvarItemGrade(GradeDto gradeDto)
        {
            // Pulls the item sheet's values into the working copy, then returns to the update
            // view.
            ViewModel.AtualizarDto(ref _dtoEdicao);
            CriarViewModelAtualizar();
        }

        void CriarViewModelAtualizar()
        {
            // Built on the working copy, not on Dto, so it shows the edits made so far.
            ViewModel = new GradeAjusteEstoqueAtualizarViewModel(_dtoEdicao, EstoqueProdutoEmpresa, AdicionarItemGrade);
            ViewModel.ProjectedAsViewModel();
        }

        public virtual IEnumerable<LinhaColunaDto> ObterLinhasColunas()
        {
            // Only rows and columns whose IsTransient() is true, meaning those GradeFichaViewModel
            // still has to send to the service.
            return _dtoEdicao != null ? _dtoEdicao.LinhasColunas.Where(x => x.IsTransient()) : Enumerable.Empty<LinhaColunaDto>();
        }

        public void AtualizarLinhasColunas(IEnumerable<LinhaColunaDto> linhasColunas)
        {
            // Does nothing unless the current view model is a GradeAjusteEstoqueViewModel.
            var gradeAjusteEstoqueViewModel = ViewModel as GradeAjusteEstoqueViewModel;
            if (gradeAjusteEstoqueViewModel.IsNull())
            {
                return;
            }
            gradeAjusteEstoqueViewModel.AtualizarLinhasColunas(linhasColunas);
        }

    }

}
