/*
 * Builds the incidence form from an IncidenciaCustoDto and attaches its single main tab, which
 * wraps a fresh IncidenciaCustoViewModel.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Custos.ViewModels
{
    public class IncidenciaCustoFormulario : FormularioEntity<IncidenciaCustoDto>
    {
        public IncidenciaCustoFormulario(IncidenciaCustoDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new IncidenciaCustoAbaViewModel(new IncidenciaCustoViewModel(Dto)));
        }
    }
}
