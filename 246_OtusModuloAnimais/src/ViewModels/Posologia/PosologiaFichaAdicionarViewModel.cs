/*
 * Specializes FichaBaseAdicionar, not the confirmation variant the other entities use, for the
 * posologia DTO, view model and service; the constructor only forwards the service.
 */
using MelriRa.Application.Main.Dto.Cadastros.Posologia;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Animais.ViewModels.Posologia
{
    public class PosologiaFichaAdicionarViewModel : FichaBaseAdicionar<PosologiaDto, PosologiaViewModel, IPosologiaModuleService>
    {
        public PosologiaFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
