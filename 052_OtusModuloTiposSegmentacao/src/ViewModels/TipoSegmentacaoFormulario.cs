/*
 * Form for one segmentation type DTO. It registers a single main tab that wraps a view model built
 * from that same DTO.
 */
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.TiposSegmentacao.ViewModels
{
    public class TipoSegmentacaoFormulario : FormularioEntity<TipoSegmentacaoDto>
    {
        public TipoSegmentacaoFormulario(TipoSegmentacaoDto dto)
            : base(dto)
        {
            // The base constructor has already run here, so Dto reads whatever the base stored
            // from the argument.
            AdicionarProjetarAbas(new TipoSegmentacaoAbaViewModel(new TipoSegmentacaoViewModel(Dto)));
        }
    }
}
