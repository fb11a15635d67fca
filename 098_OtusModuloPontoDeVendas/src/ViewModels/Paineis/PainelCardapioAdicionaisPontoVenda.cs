/*
 * Adapts the add-ons panel to the point of sale: it binds the base panel to the point-of-sale sell
 * and components events, and it loads each menu item published in
 * ItemCardapioSelecionadoAdicionaisPontoVendaEvent through SelecionouItemCardapio.
 */
using System;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelCardapioAdicionaisPontoVenda : PainelCardapioAdicionais<VenderItemCardapioPontoVendaEvent, ItemCardapioSelecionadoComponentesPontoVendasEvent>
    {
        public PainelCardapioAdicionaisPontoVenda(IEventPublisher eventPublisher, Seletor<IPainel> seletor) : base(eventPublisher, seletor)
        {
            eventPublisher.GetEvent<ItemCardapioSelecionadoAdicionaisPontoVendaEvent>()
                .Subscribe(itemEvent => SelecionouItemCardapio(itemEvent.ItemCardapioViewModel));
        }
    }
}
