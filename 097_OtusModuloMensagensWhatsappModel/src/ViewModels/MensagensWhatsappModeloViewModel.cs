/*
 * Acts as the module's entry view model. It tells ModuloBase which region to use and which view to
 * show first, the template list, and passes a fresh ResolucaoBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.MensagensWhatsappModelo.Views;
using Prism.Regions;

namespace Otus.Modulo.MensagensWhatsappModelo.ViewModels
{
    public class MensagensWhatsappModeloViewModel : ModuloBase
    {
        public MensagensWhatsappModeloViewModel(IRegionManager regionManager) :
            base(regionManager, Regioes.ModuloMensagemWhatsappModeloRegion, nameof(MensagemWhatsappModeloListaView), new ResolucaoBase())
        {
        }
    }
}
