/*
 * Persists the workday-closing form: the form becomes a JornadaDto, which is sent to the remote
 * workday service's Fechar operation and then handed back to the base form logic as the saved
 * result.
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
    public class JornadaFechamentoFichaViewModel : FichaBasePersistir<JornadaDto, JornadaFechamentoViewModel>
    {
        private readonly IWService _service;

        public JornadaFechamentoFichaViewModel(IWService service)
            : base("")
        {
            _service = service;
        }

        /// <summary>
        /// Persistir does no validation itself and passes the converted DTO unchanged to the
        /// service.
        /// </summary>
        protected override async Task<JornadaDto> Persistir(IFormularioEntity formulario)
        {
            var jornadaFechamento = formulario.ToDto<JornadaDto>();

            // The call is awaited, so an exception thrown by Fechar leaves Persistir without
            // returning the DTO.
            await _service.Canal<IJornadaModuleService, Task>(s => s.Fechar(jornadaFechamento));

            return jornadaFechamento;
        }
    }
}
