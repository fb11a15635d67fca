/*
 * Add form for StatusDavOsCadastro records. FichaBaseAdicionar supplies all behaviour for this
 * DTO, view model and service contract, and it receives the IWService unchanged.
 */
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.StatusDavOs
{
    public class StatusDavOsCadastroFichaViewModel : FichaBaseAdicionar<StatusDavOsCadastroDto, 
        StatusDavOsCadastroViewModel, IStatusDavOsCadastroModuleService>
    {
        public StatusDavOsCadastroFichaViewModel(IWService service)
            : base(service)
        { }
    }
}
