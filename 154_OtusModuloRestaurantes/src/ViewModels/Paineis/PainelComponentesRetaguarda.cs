/*
 * Components panel for this flow. It adds nothing to its base and only fixes its generic event
 * type to VenderItemCardapioRetaguardaEvent, the event PainelCardapioRetaguarda subscribes to in
 * order to complete a sale.
 */
namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.ViewModels.Restaurante;
    using Otus.Infraestrutura.ViewModels.Restaurante.Events;

    public class PainelComponentesRetaguarda : PainelComponentes<VenderItemCardapioRetaguardaEvent>
    {
        public PainelComponentesRetaguarda(IEventPublisher eventPublisher, Seletor<IPainel> seletor)
            : base(eventPublisher, seletor)
        {

        }

    }
}
