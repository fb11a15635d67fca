/*
 * Stock view model for normal stock. It builds the stock-type combo from the DTO before running
 * the base projection, because that projection reads TiposEstoque and only shows a dialog when the
 * combo is missing.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class EstoqueNormalViewModel : EstoqueBaseViewModel
    {
        public EstoqueNormalViewModel(EstoqueDto estoqueDto, TipoProdutoServico tipo) : base(estoqueDto, tipo)
        {
        }

        public override void ProjectedAsViewModel()
        {
            TiposEstoque = new TipoEstoqueNormalComboBoxViewModel(Dto);

            base.ProjectedAsViewModel();
        }
    }
}
