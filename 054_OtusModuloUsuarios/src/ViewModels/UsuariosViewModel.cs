/*
 * Defines the users module. It passes the region manager, the user-module region, the list view
 * name and a default resolution to ModuloBase.
 */
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Usuarios.Views;
using Prism.Regions;

namespace Otus.Modulo.Usuarios.ViewModels
{
    public class UsuariosViewModel : ModuloBase
    {
        public UsuariosViewModel(IRegionManager regionManager) 
            : base(regionManager, Regioes.ModuloUsuarioRegion, typeof(UsuarioListaView).Name, new ResolucaoBase())
        {
        }
    }
}
