/*
 * Screen for editing a shift. All persistence comes from FichaBaseAtualizar, which uses the given
 * service through ITurnoModuleService.
 */
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;

namespace Otus.Modulo.Turnos.ViewModels
{
    public class TurnoFichaAtualizarViewModel :
        FichaBaseAtualizar<TurnoDto, TurnoViewModel, ITurnoModuleService>
    {
        public TurnoFichaAtualizarViewModel(IWService service) : base(service) { }
    }
}
