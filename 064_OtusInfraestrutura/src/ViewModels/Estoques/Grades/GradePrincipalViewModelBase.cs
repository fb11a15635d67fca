/*
 * Main grade view model over an EstoqueGradeDto that returns a fixed "Grades" title for list and
 * form, and passes DTO updates on to a nested view model held in ViewModel.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Grades
{
    public class GradePrincipalViewModelBase : ViewModelDtoBase<EstoqueGradeDto>, IViewModelPrincipal, IViewModelTitulo, IEstoque
    {
        /// <summary>
        /// Holds the stock DTO passed to SetarEstoqueProdutoEmpresa; it is null when that argument
        /// is not an EstoqueGradeDto.
        /// </summary>
        protected EstoqueGradeDto EstoqueProdutoEmpresa;

        public GradePrincipalViewModelBase() : base(new EstoqueGradeDto()) { }
        public GradePrincipalViewModelBase(EstoqueGradeDto dto) : base(dto) { }

        [NotIsAttribute(typeof(ItemGradeFichaViewModel), ErrorMessage = "Informações pendentes!")]
        public virtual ViewModelDtoBase<EstoqueGradeDto> ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        public string ToTituloLista()
        {
            return "Grades";
        }

        public string ToTituloFicha()
        {
            return "Grades";
        }

        /// <summary>
        /// Only the nested ViewModel writes into the DTO; a dto that is null or not an
        /// EstoqueGradeDto returns early and is left untouched.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            EstoqueGradeDto produto;

            produto = dto as EstoqueGradeDto;

            if (produto.IsNull())
            {
                return;
            }

            ViewModel.AtualizarDto(ref produto);
        }

        public void SetarEstoqueProdutoEmpresa(EstoqueDto estoqueDto)
        {
            EstoqueProdutoEmpresa = estoqueDto as EstoqueGradeDto;
        }
    }
}
