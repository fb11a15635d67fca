/*
 * Update form view model for an NCMNBSDto edited through NCMNBSViewModel and INCMNBSModuleService.
 * It only passes the injected IWService to FichaBaseAtualizar.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using Infraestrutura.ViewModels;
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;

    public class NCMNBSFichaAtualizarViewModel : FichaBaseAtualizar<NCMNBSDto, NCMNBSViewModel, INCMNBSModuleService>
    {
        public NCMNBSFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
