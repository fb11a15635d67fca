/*
 * Registers the quick-menu module with the region manager. The module opens in
 * Regioes.ModuloMenuRegion with "MenuRapidoListaView" as its first view and a new ResolucaoBase.
 * The only code is the constructor, which passes these values to ModuloBase.
 */
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.MenusRapido.ViewModels
{
    public class MenusRapidoViewModel : ModuloBase
    {
        #region Construtor
        /// <summary>
        /// Construtor padrão
        /// </summary>
        public MenusRapidoViewModel(IRegionManager regionManager)
            : base(regionManager, Regioes.ModuloMenuRegion, "MenuRapidoListaView", new ResolucaoBase())
        {
        }
        #endregion
    }
}
