/*
 * Record-sheet view model for viewing a product's stock; OutrasInformacoesFichaBase ties
 * ProdutoServicoEmpresaDto to its view model and form, and the constructor only passes both
 * services to the base.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class ProdutosServicosVisualizarEstoqueFichaViewModel : OutrasInformacoesFichaBase<ProdutoServicoEmpresaDto, ProdutosServicosVisualizarEstoqueViewModel, ProdutosServicosVisualizarEstoqueFormulario>
    {
        public ProdutosServicosVisualizarEstoqueFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService)
            : base(service, impressaoRelatorioService)
        {
        }
    }
}
