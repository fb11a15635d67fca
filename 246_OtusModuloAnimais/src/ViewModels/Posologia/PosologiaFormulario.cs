/*
 * Builds the posologia form: one PosologiaViewModel over the base's Dto, attached through a single
 * PosologiaAbaViewModel tab with AdicionarProjetarAbas.
 */
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Animais.ViewModels.Posologia
{
    public class PosologiaFormulario : FormularioEntity<PosologiaDto>
    {
        public PosologiaFormulario(PosologiaDto dto) : base(dto)
        {
            PosologiaViewModel viewModelPrincipal = new PosologiaViewModel(Dto);
            AdicionarProjetarAbas(new PosologiaAbaViewModel(viewModelPrincipal));
        }
    }
}
