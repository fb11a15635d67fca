/*
 * Restaurant add-ons panel for menu items on the Retaguarda side, fixing the base panel's generic
 * parameters to the Retaguarda sell and component-selection events.
 */
using System;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelCardapioAdicionaisRetaguarda : PainelCardapioAdicionais<VenderItemCardapioRetaguardaEvent, ItemCardapioSelecionadoComponentesRetaguardaEvent>
    {
        public PainelCardapioAdicionaisRetaguarda(IEventPublisher eventPublisher, Seletor<IPainel> seletor) : base(eventPublisher, seletor)
        {
            // Each published item selection is handed to the base panel's SelecionouItemCardapio
            // handler.
            eventPublisher.GetEvent<ItemCardapioSelecionadoAdicionaisRetaguardaEvent>().Subscribe(itemEvent =>
            {
                SelecionouItemCardapio(itemEvent.ItemCardapioViewModel);
            });
        }
    }
}
