using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Segmentacao
{
  public class SegmentacaoAbaViewModel : AbaPrincipalViewModelBase
  {
    public SegmentacaoAbaViewModel(IViewModelPrincipal viewModel)
      : base(cabecalho: "Segmentação", tooltip: "Dados principais", viewModel: viewModel)
    {}
  }
}
