/*
 * Add screen for a Box, closing FichaAdicionarComConfirmacao over BoxDto, BoxViewModel and
 * IBoxModuleService and passing it the injected service.
 */
using MelriRa.Application.Main.Dto.Cadastros.Boxes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Boxes.ViewModels
{
    public class BoxFichaAdicionarViewModel : FichaAdicionarComConfirmacao<BoxDto, BoxViewModel, IBoxModuleService>
    {
        public BoxFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
