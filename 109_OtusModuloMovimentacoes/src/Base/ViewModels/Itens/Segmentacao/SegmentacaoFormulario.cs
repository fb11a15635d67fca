/*
 * Editing form for one segmentation, built from a single tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Segmentacao
{
  public class SegmentacaoFormulario : FormularioEntity<SegmentacaoDto>
  {
    public SegmentacaoFormulario(SegmentacaoDto dto)
      : base(dto)
    {
      // The tab and the view model both receive the same dto the form was given.
      AdicionarProjetarAbas(new SegmentacaoAbaViewModel(new SegmentacaoViewModel(dto)));
    }
  }
}
