/*
 * Module view model that passes the region manager, the module's region name, the list view's type
 * name and a new ResolucaoBase to its base.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.EmailsModelo.Views;
using Prism.Regions;

namespace Otus.Modulo.EmailsModelo.ViewModels
{
    public class EmailsModeloViewModel : ModuloBase
    {
        public EmailsModeloViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloEmailModeloRegion, typeof(EmailModeloListaView).Name, new ResolucaoBase())
        {
        }
    }
}
