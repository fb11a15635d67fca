/*
 * Module shell that passes ModuloBase the region manager, this module's region, the list view's
 * type name and a new ResolucaoBase instance.
 */
#region Using

using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.RelacoesVendedorCliente.Views;
using Prism.Regions;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.ViewModels
{
    public class RelacoesVendedorClienteViewModel : ModuloBase
    {
        public RelacoesVendedorClienteViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloRelacaoVendedorClienteRegion,
                   typeof(RelacaoVendedorClienteListaView).Name,
                   new ResolucaoBase())
        {
        }
    }
}
