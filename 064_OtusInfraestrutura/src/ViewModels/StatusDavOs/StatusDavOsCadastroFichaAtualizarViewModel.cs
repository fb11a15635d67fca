/*
 * Update form for StatusDavOsCadastro records. FichaBaseAtualizar supplies all behaviour for this
 * DTO, view model and service contract, and it receives the IWService unchanged.
 */
using MelriRa.Application.Main.Dto.Cadastros.StatusDavOsCadastros;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Infraestrutura.ViewModels.StatusDavOs
{
    public class StatusDavOsCadastroFichaAtualizarViewModel : FichaBaseAtualizar<StatusDavOsCadastroDto, StatusDavOsCadastroViewModel, IStatusDavOsCadastroModuleService>
    {
        public StatusDavOsCadastroFichaAtualizarViewModel(IWService service) : base(service)
        { }
    }
}
