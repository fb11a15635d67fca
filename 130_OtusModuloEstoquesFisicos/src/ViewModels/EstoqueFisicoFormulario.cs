/*
 * Form model for a physical stock whose only tab, the general-data tab, is built around a view
 * model of the same DTO.
 */
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class EstoqueFisicoFormulario : FormularioEntity<EstoqueFisicoDto>
    {
        public EstoqueFisicoFormulario(EstoqueFisicoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new EstoqueFisicoAbaViewModel(new EstoqueFisicoViewModel(Dto)));
        }
    }
}
