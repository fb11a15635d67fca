/*
 * Entry variant that opens directly on the item sheet instead of the add and update cycle. The
 * sheet's save and cancel callbacks do nothing, and it is prefilled with the barcode and supplier
 * description stored by the two setters. ObterLinhasColunas returns every row of the sheet, not
 * only transient ones, and GradeFichaViewModel sends them to the service. Call the setters before
 * ProjectedAsViewModel or CriarFormulario so their values reach the sheet and the form's copy.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{

    public class GradePrincipalEntradaInclusaoViewModel : GradePrincipalEntradaViewModel
    {

        /// <summary>
        /// Both stay null until their setters are called. They are passed as they are to
        /// ItemGradeFichaViewModel.
        /// </summary>
        private string _codigoBarras;
        private string _descricaoFornecedor;

        public GradePrincipalEntradaInclusaoViewModel()
            : base(new EstoqueGradeDto())
        {

        }

        public GradePrincipalEntradaInclusaoViewModel(EstoqueGradeDto dto)
            : base(dto)
        {

        }

        public override IFormulario CriarFormulario()
        {
            var produtoGradeViewModel = new GradePrincipalEntradaInclusaoViewModel(Dto);
            produtoGradeViewModel.SetarEstoqueProdutoEmpresa(EstoqueProdutoEmpresa);
            // Copies the barcode and description so the form's instance prefills the same sheet.
            produtoGradeViewModel.SetarCodigosBarras(_codigoBarras);
            produtoGradeViewModel.SetarDescricaoFornecedor(_descricaoFornecedor);
            return new GradeFormulario(produtoGradeViewModel);
        }

        /// <summary>
        /// Backed by the base GetProperty/SetProperty helpers keyed by the property expression,
        /// rather than by a plain field.
        /// </summary>
        public override ViewModelDtoBase<EstoqueGradeDto> ViewModel {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public override IEnumerable<LinhaColunaDto> ObterLinhasColunas()
        {
            // Expects the current view model to be the ItemGradeFichaViewModel built in
            // ProjectedAsViewModel.
            var view = ViewModel.To<ItemGradeFichaViewModel>();
            return view.Linhas.Itens;
        }

        public override void ProjectedAsViewModel()
        {
            // Same merge as the other entry variant: company rows and columns united with the
            // Dto's, with null lists treated as empty.
            var linhasColunas = EstoqueProdutoEmpresa.LinhasColunas.ToListEmptyWhenNull().Union(Dto.LinhasColunas.ToListEmptyWhenNull());
            var modoEdicao = new EstoqueGradeDto { LinhasColunas = linhasColunas };
            // Passes false where the add and update cycle passes true, along with no-op save and
            // cancel actions.
            ViewModel = new ItemGradeFichaViewModel(modoEdicao, gradeDto => { }, () => { }, false, _codigoBarras, _descricaoFornecedor);
            ViewModel.ProjectedAsViewModel();
        }

        public void SetarCodigosBarras(string barrasFornecedor)
        {
            _codigoBarras = barrasFornecedor;
        }

        public void SetarDescricaoFornecedor(string descricaoFornecedor)
        {
            _descricaoFornecedor = descricaoFornecedor;
        }

    }

}
