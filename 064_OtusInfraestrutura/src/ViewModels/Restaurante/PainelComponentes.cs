/*
 * Confirms the components panel for a menu item. It refuses removal of every component, records
 * the removed ones on the item, publishes a T built from the item, and returns to the menu panel.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public abstract class PainelComponentes<T> : PainelComponentesBase where T : Events.VenderItemCardapioEvent
    {
        protected PainelComponentes(IEventPublisher eventPublisher, Seletor<IPainel> seletor)
            : base(eventPublisher, seletor)
        {
        }

        protected override void Confirmar()
        {
            // All is also true for an empty list, so an item with no components gets this dialog
            // too. For example, 3 of 3 marked stops here, while 1 of 3 goes on.
            if (Componentes.Itens.All(componente => componente.Remover))
            {
                DialogoFactory.MostrarDialogoConfirma("Não é possível remover todos os componentes de uma composição.", false, System.Windows.HorizontalAlignment.Center);
                return;
            }

            ItemCardapioViewModel.AdicionarComponentesRevemovidos(Componentes.Itens.Where(componente => componente.Remover));
            // T needs a public constructor that takes the item view model alone, or
            // Activator.CreateInstance throws.
            EventPublisher.Publish(Activator.CreateInstance(typeof(T), new object[] { ItemCardapioViewModel }) as T);
            Seletor.Selecionar<PainelCardapioBase>();
        }
    }
}
