/*
 * Point-of-sale form of the add-ons panel: it binds the base panel to the point-of-sale event
 * types and forwards each item from ItemCardapioSelecionadoAdicionaisPontoVendaEvent to
 * SelecionouItemCardapio.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.ItemCardapio;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;
using System.Reactive.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  public class PainelAdicionaisPontoVenda : PainelAdicionais<VenderItemCardapioPontoVendaEvent, ItemCardapioSelecionadoComponentesPontoVendasEvent>
  {
    public PainelAdicionaisPontoVenda(IEventPublisher eventPublisher, Seletor<IPainel> seletor) : base(eventPublisher, seletor)
    {
      eventPublisher.GetEvent<ItemCardapioSelecionadoAdicionaisPontoVendaEvent>()
            .Subscribe(itemEvent => SelecionouItemCardapio(itemEvent.ItemCardapioViewModel));
    }
  }
}
