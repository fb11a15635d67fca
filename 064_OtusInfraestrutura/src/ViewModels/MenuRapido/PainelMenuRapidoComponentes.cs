/*
 * Shows the components of a quick-menu item and lets the user mark optional ones for removal. On
 * F2 the typed subclass records the removed components on the item and publishes an event of type
 * T for it. It then returns the selector to the quick-menu panel. SelecionouItemMenuRapido must
 * run before confirming, since Confirmar reads ItemMenuRapidoViewModel and Componentes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using Otus.Infraestrutura.ViewModels.Restaurante;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    public abstract class PainelMenuRapidoComponentes<T> :
        PainelMenuRapidoComponentesBase
        where T : VenderItemMenuRapidoEvent
    {
        protected PainelMenuRapidoComponentes(IEventPublisher eventPublisher, Seletor<IPainel> seletor) : base(eventPublisher, seletor)
        {
        }

        protected override void Confirmar()
        {
            // All is true on an empty list too. So an item with no components, as well as one with
            // every component marked, hits this dialog and is not confirmed.
            if (Componentes.Itens.All(componente => componente.Remover))
            {
                DialogoFactory.MostrarDialogoConfirma("Não é possível remover todos os componentes de uma composição.",
                                                      false,
                                                      HorizontalAlignment.Center);
                return;
            }

            // Only the marked components are copied onto the item, and this happens before the
            // event is published, so subscribers receive the item with its removals.
            ItemMenuRapidoViewModel.AdicionarComponentesRemovidos(Componentes.Itens.Where(componente => componente.Remover));
            // T must have a public constructor taking an ItemMenuRapidoViewModel, or
            // CreateInstance throws at confirm time.
            EventPublisher.Publish(Activator.CreateInstance(typeof(T), ItemMenuRapidoViewModel) as T);
            // Switching panels comes last, after the event has been handled.
            Seletor.Selecionar<PainelMenuRapidoBase>();
        }
    }

    public abstract class PainelMenuRapidoComponentesBase
        : UpdateViewBindableBase, IPainel
    {
        protected readonly Seletor<IPainel> Seletor;
        protected readonly IEventPublisher EventPublisher;

        protected PainelMenuRapidoComponentesBase(IEventPublisher eventPublisher, Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            EventPublisher = eventPublisher;
            Componentes = new Lista<ItemMenuRapidoComponenteViewModel>();
            F2Command = new DelegateCommand(Confirmar);
            SelecionarCommand = new DelegateCommand<ItemMenuRapidoComponenteViewModel>(Selecionar, PodeSelecionar);
        }

        private bool PodeSelecionar(ItemMenuRapidoComponenteViewModel arg)
        {
            // Only optional components can be toggled. Mandatory ones stay as they are.
            return arg.IsNotNull() && arg.Opcional;
        }

        private void Selecionar(ItemMenuRapidoComponenteViewModel obj)
        {
            obj.Selecionar();
        }

        /// <summary>
        /// In the base class, F2 does nothing.
        /// </summary>
        protected virtual void Confirmar()
        {
        }

        public void SelecionouItemMenuRapido(ItemMenuRapidoViewModel itemMenuRapidoViewModel)
        {
            ItemMenuRapidoViewModel = itemMenuRapidoViewModel;
            Componentes.Limpar();

            // New component view models are built from each component's Dto. Marks made here stay
            // on these objects until Confirmar copies the removed ones onto the item.
            Componentes.Adicionar(
                                  ItemMenuRapidoViewModel.Componentes.Itens.Select(item => new ItemMenuRapidoComponenteViewModel(item.Dto))
                                 );
            Componentes.PosicionarNoPrimeiro();
        }

        public Lista<ItemMenuRapidoComponenteViewModel> Componentes
        {
            get { return GetProperty(() => Componentes); }
            set { SetProperty(() => Componentes, value); }
        }

        public void FecharMethod()
        {
        }

        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        public Boolean PodeVoltar()
        {
            // Returning false blocks going back from this panel.
            return false;
        }

        public ItemMenuRapidoViewModel ItemMenuRapidoViewModel { get; protected set; }

        public ICommand<ItemMenuRapidoAdicionalSelecionadoViewModel> RemoverAdicionalCommand { get; set; }

        public ICommand F2Command { get; set; }
        
        public ICommand<ItemMenuRapidoComponenteViewModel> SelecionarCommand { get; set; }
    }
}
