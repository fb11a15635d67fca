/*
 * Builds the form for a production-phase DTO and adds one tab whose view model is projected from
 * the form's own Dto.
 */
using MelriRa.Application.Main.Dto.Industrias.FasesProducao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.FasesProducao.ViewModels
{
    public class FaseProducaoFormulario : FormularioEntity<FaseProducaoDto> 
    {
        public FaseProducaoFormulario(FaseProducaoDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new FaseProducaoAbaViewModel(new FaseProducaoViewModel(Dto)));
        }
    }
}
