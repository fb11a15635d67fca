/*
 * Builds the edit form for one MenuRapidoDto as a set of tabs and keeps the IfoodAbaViewModel tab
 * in step with the delivery-online option. The constructor adds the menu tab and the items tab,
 * plus the IfoodAbaViewModel tab when the DTO has MostrarDeliveryOnline and
 * DadosSistema.IfoodDisponivel is set. A single MenuRapidoViewModel is kept so its
 * AlterouUsaDeliveryOnline event can add or remove that tab later, and Dispose unsubscribes.
 * Valido also blocks saving while the items tab has an item sheet open.
 */
using System;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.MenusRapido.ViewModels
{
    public class MenuRapidoFormulario : FormularioEntity<MenuRapidoDto>
    {
        #region Atributos - Privados
        /// <summary>
        /// Kept in a field so Dispose can unsubscribe from the same instance that AdicionarAbas
        /// subscribed to.
        /// </summary>
        private MenuRapidoViewModel _menuViewModel;
        #endregion

        #region Dependência - Projetado
        private readonly NavigationBase _navigationBase;
        #endregion

        #region Construtor
        public MenuRapidoFormulario(MenuRapidoDto dto, NavigationBase navigationBase)
            : base(dto)
        {
            _navigationBase = navigationBase;
            // Runs after _navigationBase is assigned, because the tab view models are created with
            // it.
            AdicionarAbas();
        }
        #endregion

        #region Método - Privado
        private void AdicionarAbas()
        {
            _menuViewModel = new MenuRapidoViewModel(Dto, _navigationBase);
            // The menu and items tabs wrap separate view models, but both are built on the same
            // Dto.
            this.AdicionarProjetarAbas(new MenuRapidoAbaViewModel(_menuViewModel), new ItensMenuAbaViewModel(new ItensMenuViewModel(Dto, _navigationBase)));
            if (Dto.MostrarDeliveryOnline && DadosSistema.IfoodDisponivel)
            {
                this.AdicionarProjetarAbas(new IfoodAbaViewModel(new IfoodViewModel(Dto)));
            }

            // Subscribed after the initial tabs exist, so later toggles only add or remove the
            // IfoodAbaViewModel tab.
            _menuViewModel.AlterouUsaDeliveryOnline += MenuViewModelOnAlterouUsaDeliveryOnline;
        }

        private void MenuViewModelOnAlterouUsaDeliveryOnline(object sender, bool usaDeliveryOnline)
        {
            if(usaDeliveryOnline)
            {
                AdicionarAbaIfood();
                return;
            }

            RemoverAbaIfood();
        }

        private void AdicionarAbaIfood()
        {
            // Guards against a duplicate tab when the option is switched on and the tab is already
            // present. At runtime only this duplicate check is made, not
            // DadosSistema.IfoodDisponivel.
            if(Abas.Any(aba => aba is IfoodAbaViewModel))
                return;

            this.AdicionarProjetarAbas(new IfoodAbaViewModel(new IfoodViewModel(Dto)));
        }

        private void RemoverAbaIfood()
        {
            if (Abas.Any(aba => aba is IfoodAbaViewModel) == false)
                return;

            // Only the first matching tab is removed; the add guard keeps there from being more
            // than one.
            RemoverAba(Abas.FirstOrDefault(aba => aba is IfoodAbaViewModel));
        }
        #endregion

        #region Property - Publico
        /// <summary>
        /// Indica se os campos cadastrados estão válidos
        /// </summary>
        public override bool Valido
        {
            get
            {
                if (!base.Valido)
                    return false;

                // When the selected tab's view model does not convert to ItensMenuViewModel, the
                // result is null and the form counts as valid.
                var itensMenuViewModel = HelperObject.To<ItensMenuViewModel>(ViewModelAbaSelecionada);
                if(itensMenuViewModel == null)
                    return true;

                // On the items tab the form is valid only while no item sheet (FichaViewModel) is
                // open.
                return HelperObject.IsNull(itensMenuViewModel.FichaViewModel);
            }
        }
        #endregion

        #region IDisposable
        /// <summary>
        /// Executado quanda esta tela for destruida
        /// </summary>
        public override void Dispose()
        {
            _menuViewModel.AlterouUsaDeliveryOnline -= MenuViewModelOnAlterouUsaDeliveryOnline;
        }
        #endregion
    }
}
