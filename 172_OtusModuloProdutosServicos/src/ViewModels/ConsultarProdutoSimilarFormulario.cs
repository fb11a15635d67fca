/*
 * Form over a ProdutoVinculado with a single tab: the similar-product search view model, built on
 * the form's Dto and the given IMendes API client, inside its tab wrapper.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels
{
    public class ConsultarProdutoSimilarFormulario : FormularioEntity<ProdutoVinculado>
    {
        public ConsultarProdutoSimilarFormulario(ProdutoVinculado produtoServicoEmpresaDto, ApiIMendesService apiIMendesService) : base(produtoServicoEmpresaDto)
        {
            this.AdicionarProjetarAbas(new ConsultarProdutoSimilarAbaViewModel(new ConsultarProdutoSimilarViewModel(Dto, apiIMendesService)));
        }
    }
}
