/*
 * Builds the read-only stock form for one product by adding information tabs chosen from its data.
 * Tabs are added in a fixed order: grade, serial and lot stock, then output conversion factors,
 * then composition or produced-product details. Every tab view model receives the whole
 * ProdutoServicoEmpresaDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Linq;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class ProdutosServicosVisualizarEstoqueFormulario : Formulario
    {
        public ProdutosServicosVisualizarEstoqueFormulario(ProdutosServicosVisualizarEstoqueViewModel viewModel, IWService service)
        {
            AdicionarAbasProduto(viewModel);
        }

        private void AdicionarAbasProduto(ProdutosServicosVisualizarEstoqueViewModel viewModel)
        {
            viewModel.ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque.ToDo<EstoqueGradeDto>(x => AdicionarProjetarAbas(new InformacaoAbaViewModel(new VisualizarGradeViewModel(viewModel.ProdutoServicoEmpresaDto))));
            viewModel.ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque.ToDo<EstoqueSerialDto>(x => AdicionarProjetarAbas(new InformacaoAbaViewModel(new VisualizarSerialViewModel(viewModel.ProdutoServicoEmpresaDto))));
            viewModel.ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque.ToDo<EstoqueLoteDto>(x => AdicionarProjetarAbas(new InformacaoAbaViewModel(new VisualizarLoteViewModel(viewModel.ProdutoServicoEmpresaDto))));

            // An empty conversion-factor list adds no tab.
            if (viewModel.ProdutoServicoEmpresaDto.ProdutoServico.FatoresConversaoSaida.Any())
                AdicionarProjetarAbas(new InformacaoAbaViewModel(new VisualizarFatoresConversaoSaidaViewModel(viewModel.ProdutoServicoEmpresaDto)));

            // Tipo holds a single value, so at most one of the composition and produced-product
            // tabs is added.
            if (viewModel.ProdutoServicoEmpresaDto.ProdutoServico.Tipo == TipoProdutoServico.Composicao)
                AdicionarProjetarAbas(new InformacaoAbaViewModel(new VisualizarComposicaoViewModel(viewModel.ProdutoServicoEmpresaDto)));

            if (viewModel.ProdutoServicoEmpresaDto.ProdutoServico.Tipo == TipoProdutoServico.ProdutoProduzido)
                AdicionarProjetarAbas(new InformacaoAbaViewModel(new VisualizarProdutoProduzidoViewModel(viewModel.ProdutoServicoEmpresaDto)));
        }
    }
}
