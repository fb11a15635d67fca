/*
 * Segmentation record screen with add-and-confirm behaviour, typed over the segmentation DTO, its
 * view model and service contract.
 */
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Segmentacao
{
  public class SegmentacaoFichaViewModel : FichaAdicionarComConfirmacao<SegmentacaoDto, SegmentacaoViewModel, ISegmentacaoModuleService>
  {
    public SegmentacaoFichaViewModel(IWService service) : base(service)
    {
    }
  }
}
