/*
 * View model for updating a record: the generic base gets the DTO, FatorConversaoViewModel and the
 * service contract types, while the constructor passes it just the service instance.
 */
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class FatorConversaoFichaAtualizarViewModel : FichaBaseAtualizar<FatorConversaoDto, FatorConversaoViewModel, IFatorConversaoModuleService>
    {
        public FatorConversaoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
