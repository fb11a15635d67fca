/*
 * Builds the sector form from a DTO and adds one tab, whose view model wraps that same DTO
 * reference.
 */
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Setores.ViewModels
{
    public class SetorFormulario : FormularioEntity<SetorDto>
    {
        public SetorFormulario(SetorDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new SetorAbaViewModel(new SetorViewModel(dto)));
        }
    }
}
