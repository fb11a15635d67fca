/*
 * Binds the quick-menu components panel to the Retaguarda sell event; the constructor only
 * forwards the publisher and selector, adding no behavior of its own.
 */
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelComponentesMenuRapidoRetaguarda : PainelMenuRapidoComponentes<VenderItemMenuRapidoRetaguardaEvent>
    {
        public PainelComponentesMenuRapidoRetaguarda(IEventPublisher eventPublisher, Seletor<IPainel> seletor) : base(eventPublisher, seletor)
        {
        }
    }
}
