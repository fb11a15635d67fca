/*
 * A concrete panel built on PainelCardapioAdicionaisBase. Its confirmation stores the chosen
 * add-ons on the current menu item and then publishes one of two events. The component-selection
 * event is used when any component is optional, and the sale event when none is.
 */
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using System;
using System.Linq;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class PainelCardapioAdicionais<TVenderItemEvent, TComponentesEvent> : PainelCardapioAdicionaisBase
        where TVenderItemEvent : VenderItemCardapioEvent
        where TComponentesEvent : ItemCardapioSelecionadoComponentesEvent
    {
        #region P R O P R I E D A D E S        

        #endregion

        #region C O N S T R U T O R

        public PainelCardapioAdicionais(IEventPublisher eventPublisher, Seletor<IPainel> seletor)
            : base(eventPublisher, seletor)
        {
            
        }

        #endregion        

        #region M É T O D O S

        protected override void Confirmar()
        {
            // ItemCardapioViewModel must be set before confirming, or this dereference fails.
            ItemCardapioViewModel.AdicionarItemSelecionados(Selecionados.Itens);

            // One optional component is enough to send the flow to component selection. For
            // example, three fixed components and one optional component still go to component
            // selection.
            if (ItemCardapioViewModel.Componentes.Itens.Any(x => x.Opcional))
                EventPublisher.Publish(Activator.CreateInstance(typeof(TComponentesEvent), ItemCardapioViewModel) as TComponentesEvent);
            else
                EventPublisher.Publish(Activator.CreateInstance(typeof(TVenderItemEvent), ItemCardapioViewModel) as TVenderItemEvent);
        }
        #endregion
    }
}
