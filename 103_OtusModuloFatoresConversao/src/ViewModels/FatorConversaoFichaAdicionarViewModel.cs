/*
 * View model for adding a record: the generic base gets the DTO, FatorConversaoViewModel and the
 * service contract types, while the constructor passes it just the service instance.
 */
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.FatoresConversao.ViewModels
{
    public class FatorConversaoFichaAdicionarViewModel : FichaBaseAdicionar<FatorConversaoDto, FatorConversaoViewModel, IFatorConversaoModuleService>
    {
        public FatorConversaoFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
