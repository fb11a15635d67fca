/*
 * Screen for adding a shift. It reuses the base add flow through ITurnoModuleService, then marks
 * the user as having an open shift.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Threading.Tasks;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoFichaAdicionarViewModel :
        FichaBaseAdicionar<TurnoDto, TurnoViewModel, ITurnoModuleService>
    {
        public TurnoFichaAdicionarViewModel(IWService service) : base(service) { }

        protected override Task<TurnoDto> Persistir(IFormularioEntity formulario)
        {
            // The base call is not awaited, so the open-shift flag is set as soon as the task is
            // started, and the task is returned to the caller.
            var dto = base.Persistir(formulario);

            DadosSistema.SetarTurnoAbertoDoUsuario(true);

            return dto;
        }
    }
}
