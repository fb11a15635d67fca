/*
 * Builds a form around a ConsultaProdutoViewModel created from the injected lookup service and
 * registers it as the form's only tab. ObterProdutoServicoEmpresaDto then returns that same view
 * model's Dto as the lookup result.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.ProdutosServicos.Services;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ConsultasProdutos
{
  public class ConsultaProdutoFormulario : Formulario
  {
    private readonly ConsultaProdutoViewModel _viewModel;

    public ConsultaProdutoFormulario(IConsultaProdutoService consultaProdutoService)
    {
      _viewModel = new ConsultaProdutoViewModel(consultaProdutoService);
      AdicionarProjetarAbas(new ConsultaProdutoAbaViewModel(_viewModel));
    }

    public ProdutoServicoEmpresaDto ObterProdutoServicoEmpresaDto()
    {
      return _viewModel.Dto;
    }
  }
}
