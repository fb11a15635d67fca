/*
 * Provides the screen for adding a kit by closing the generic add base over KitDto, KitViewModel
 * and the kit module service.
 */
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Kits.ViewModels
{
    public class KitFichaAdicionarViewModel : FichaBaseAdicionar<KitDto, KitViewModel, IKitModuleService>
    {
        public KitFichaAdicionarViewModel(IWService service) : base(service)
        {
        }
    }
}
