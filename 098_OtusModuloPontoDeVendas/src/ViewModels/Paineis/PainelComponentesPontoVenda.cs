/*
 * Specialises the generic components panel with the point-of-sale menu-item sale event; it has no
 * behaviour of its own and only forwards the event publisher and selector to the base.
 */
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Infraestrutura.ViewModels.Restaurante.Events;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelComponentesPontoVenda : PainelComponentes<VenderItemCardapioPontoVendaEvent>
    {
        public PainelComponentesPontoVenda(IEventPublisher eventPublisher, 
                                Seletor<IPainel> seletor)
            : base(eventPublisher, seletor)
        {
        }
    }
}
