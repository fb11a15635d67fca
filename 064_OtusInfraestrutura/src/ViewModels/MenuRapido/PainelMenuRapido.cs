/*
 * Adapts the quick-menu panel so that selling an item publishes an event of the type T. Vender,
 * Habilitado, Seletor, EventPublisher and ItemVendido come from PainelMenuRapidoBase. Ctrl+F2
 * switches the selector to the code-entry panel only while Habilitado is true. Component-selection
 * events get an empty handler in this class.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using Otus.Infraestrutura.ViewModels.Restaurante;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    public class PainelMenuRapido<T> : PainelMenuRapidoBase
        where T : class
    {
        public PainelMenuRapido(
            IMenuRapidoRepositoryRead menuRapidoRepositoryRead,
            IEventPublisher eventPublisher,
            Seletor<IPainel> seletor)
            : base(menuRapidoRepositoryRead, eventPublisher, seletor)
        {
            // The item command can always run. The false third argument keeps DevExpress from
            // tying its can-execute refresh to the WPF CommandManager.
            VenderCommand = new DelegateCommand<ItemMenuRapidoViewModel>(Vender, x => true, false);
            CtrlF2Command = new DelegateCommand(AlterarParaLancamentoPorCodigo, PodeAlterarParaLancamentoPorCodigo);
        }

        protected virtual Boolean PodeAlterarParaLancamentoPorCodigo()
        {
            return Habilitado;
        }

        protected virtual void AlterarParaLancamentoPorCodigo()
        {
            // Hands control to PainelLancamentoCodigo through the shared selector. This panel
            // stays alive in the selector.
            Seletor.Selecionar<PainelLancamentoCodigo>();
        }

        protected void PublicarEventoVenderItemMenuRapido(ItemMenuRapidoViewModel itemMenuRapidoViewModel)
        {
            // ItemVendido is set before publishing, so subscribers that read it back see the item
            // being sold.
            ItemVendido = itemMenuRapidoViewModel;
            // T is built by reflection with the item as its only constructor argument. Any T used
            // here needs a public constructor taking an ItemMenuRapidoViewModel, or CreateInstance
            // throws when the item is sold.
            EventPublisher.Publish(Activator.CreateInstance(typeof(T), itemMenuRapidoViewModel) as T);
        }

        /// <summary>
        /// Left empty, so this panel takes no action when components are selected.
        /// </summary>
        protected override void  SelecionarOpcionais(Seletor<IPainel> seletor, ItemMenuRapidoSelecionadoComponentesEvent e)
        {
        }
    }
}
