/*
 * Builds an incidence form by wrapping its DTO in an IncidenciaCustoIndiretoViewModel and
 * registering that as the content of a single IncidenciaCustoIndiretoAbaViewModel tab.
 */
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    public class IncidenciaCustoIndiretoFormulario : FormularioEntity<IncidenciaCustoIndiretoDto>
    {
        public IncidenciaCustoIndiretoFormulario(IncidenciaCustoIndiretoDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new IncidenciaCustoIndiretoAbaViewModel(new IncidenciaCustoIndiretoViewModel(Dto)));
        }
    }
}
