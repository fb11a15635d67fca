/*
 * Provides the screen for updating a kit by closing the generic update base over KitDto,
 * KitViewModel and the kit module service.
 */
using MelriRa.Application.Main.Dto.Cadastros.Kits;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Kits.ViewModels
{
    public class KitFichaAtualizarViewModel : FichaBaseAtualizar<KitDto, KitViewModel, IKitModuleService>
    {
        public KitFichaAtualizarViewModel(IWService service) : base(service)
        {
        }
    }
}
