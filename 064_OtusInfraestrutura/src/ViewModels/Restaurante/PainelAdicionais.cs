/*
 * A concrete add-ons panel that is generic over the two event types it may publish. On
 * confirmation it stores the chosen add-ons on the current menu item and then routes the flow. If
 * any component is optional, it publishes the component event so the user can choose removals
 * next. Otherwise it publishes the sale event directly.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using System;
using System.Linq;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class PainelAdicionais<TVenderItemEvent, TComponentesEvent> : PainelAdicionaisBase
        where TVenderItemEvent : VenderItemCardapioEvent
        where TComponentesEvent : ItemCardapioSelecionadoComponentesEvent
    {
        #region P R O P R I E D A D E S

        #endregion

        #region C O N S T R U T O R

        public PainelAdicionais(IEventPublisher eventPublisher, Seletor<IPainel> seletor)
            : base(eventPublisher, seletor)
        {
        }

        #endregion

        #region M É T O D O S

        protected override void Confirmar()
        {
            // ItemCardapioViewModel must already be set by SelecionouItemCardapio, or this
            // dereference fails.
            ItemCardapioViewModel.AdicionarItemSelecionados(Selecionados.Itens);

            if (ItemCardapioViewModel.Componentes.Itens.Any(x => x.Opcional))
                EventPublisher.Publish(Activator.CreateInstance(typeof(TComponentesEvent), ItemCardapioViewModel) as TComponentesEvent);
            else
                EventPublisher.Publish(Activator.CreateInstance(typeof(TVenderItemEvent), ItemCardapioViewModel) as TVenderItemEvent);
        }

        #endregion
    }
}
