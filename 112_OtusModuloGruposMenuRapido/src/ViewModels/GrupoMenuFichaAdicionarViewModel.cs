/*
 * Add form for quick-menu groups, tying the group DTO, GrupoMenuViewModel and the group module
 * service to the base add flow through the injected service.
 */
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GruposMenuRapido.ViewModels
{
    public class GrupoMenuFichaAdicionarViewModel : FichaBaseAdicionar<GrupoMenuRapidoDto, GrupoMenuViewModel, IGrupoMenuModuleService>
    {
        public GrupoMenuFichaAdicionarViewModel(IWService service)
            : base(service)
        {

        }
    }
}
