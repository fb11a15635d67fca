/*
 * Module entry view model that gives ModuloBase the region manager, the boleto manager region, the
 * GerenciadorBoletoListaView name and a new ResolucaoBase, with no logic of its own.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GerenciadorBoletos.Views;
using Prism.Regions;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.GerenciadorBoletos.ViewModels
{
    public class GerenciadorBoletosViewModel : ModuloBase
    {
        public GerenciadorBoletosViewModel(IRegionManager regionManager)
            : base(regionManager, MelriRa.Infrastructure.Crosscutting.Constant.Regioes.ModuloGerenciadorBoletosRegion, typeof(GerenciadorBoletoListaView).Name, new ResolucaoBase())
        {
        }
    }
}
