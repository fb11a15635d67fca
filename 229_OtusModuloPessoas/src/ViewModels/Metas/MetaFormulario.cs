/*
 * Entity form for a MetaDto with a single tab: a MetaViewModel over the form's Dto, wrapped in a
 * MetaAbaViewModel.
 */
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Pessoas.ViewModels.Metas
{
    public class MetaFormulario : FormularioEntity<MetaDto>
    {
        public MetaFormulario(MetaDto dto) : base(dto)
        {
            var metaViewModel = new MetaViewModel(Dto);
            AdicionarProjetarAbas(
                 new MetaAbaViewModel(metaViewModel)
              );
        }
    }
}
