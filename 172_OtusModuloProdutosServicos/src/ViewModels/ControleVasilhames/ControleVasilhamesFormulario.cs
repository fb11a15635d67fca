/*
 * Builds the container-control form as two tabs over the product DTO taken from the main view
 * model: the ticket tab first, then the stock adjustment tab.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ControleVasilhames
{
    public class ControleVasilhamesFormulario : Formulario
    {
        private void AdicionarAbasProduto(ControleVasilhamesViewModel viewModel)
        {
            // Both tab view models are constructed from the same ProdutoServicoEmpresaDto
            // reference.
            AdicionarProjetarAbas(
                new InformacaoAbaViewModel(new ControleVasilhameImpressoViewModel(viewModel.ProdutoServicoEmpresaDto)),
                new InformacaoAbaViewModel(new ControleVasilhameAjusteViewModel(viewModel.ProdutoServicoEmpresaDto))
                );
        }

        public ControleVasilhamesFormulario(ControleVasilhamesViewModel viewModel, IWService service)
        {
            AdicionarAbasProduto(viewModel);
        }
    }
}
