/*
 * Module entry view model that passes the region manager, the accounts module region,
 * ContaListaView's type name and a new ResolucaoBase to ModuloBase.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Contas.ViewModels
{
    public class ContasViewModel : ModuloBase
    {
        public ContasViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloContasRegion, typeof(Views.ContaListaView).Name, new ResolucaoBase())
        {
        }
    }
}
