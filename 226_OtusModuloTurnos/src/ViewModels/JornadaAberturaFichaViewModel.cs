/*
 * Persists the workday-opening form: it converts the form into a JornadaDto, sends it to the
 * remote workday service's Abrir operation and returns that DTO to the base form logic.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Turnos.ViewModels.Jornadas;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class JornadaAberturaFichaViewModel : FichaBasePersistir <JornadaDto, JornadaAberturaViewModel>
    {
        private readonly IWService _service;

        public JornadaAberturaFichaViewModel(IWService service)
            : base("")
        {
            _service = service;
        }

        /// <summary>
        /// The returned DTO is the one built from the form, not a value received back from the
        /// service call.
        /// </summary>
        protected override async Task<JornadaDto> Persistir(IFormularioEntity formulario)
        {
            var jornadaAbertura = formulario.ToDto<JornadaDto>();

            // Awaiting the channel call means any failure in Abrir propagates out of Persistir
            // instead of being lost.
            await _service.Canal<IJornadaModuleService, Task>(s => s.Abrir(jornadaAbertura));

            return jornadaAbertura;
        }
    }
}
