/*
 * Sets up the image record screen. The ficha view model passes its services to the base. The form
 * adds one information tab that shows the picture of the product or service held by the main image
 * view model.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Imagens
{
    public class ProdutosServicosImagemFichaViewModel : OutrasInformacoesFichaBase<ProdutoServicoEmpresaDto, ProdutosServicosImagemViewModel, ProdutosServicosImagemFormulario>
	{
		public ProdutosServicosImagemFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService) : base(service, impressaoRelatorioService)
		{

		}
	}

    public class ProdutosServicosImagemFormulario : Formulario
    {
	    public ProdutosServicosImagemFormulario(ProdutosServicosImagemViewModel viewModel, IWService service)
	    {
			AdicionarAbasProduto(viewModel);
	    }

	    private void AdicionarAbasProduto(ProdutosServicosImagemViewModel viewModel)
	    {
			// The tab's ImagemViewModel reads the same ProdutoServicoEmpresaDto held by the main
			// view model.
			AdicionarProjetarAbas(new InformacaoAbaViewModel(new ImagemViewModel(viewModel.ProdutoServicoEmpresaDto)));
	    }
    }
}
