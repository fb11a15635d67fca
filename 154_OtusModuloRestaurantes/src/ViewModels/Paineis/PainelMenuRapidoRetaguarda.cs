/*
 * Sells quick-menu items through the same event-and-panel pattern as the menu panel. Vender
 * publishes an event for item groups, one for optional components, or the sale itself, and
 * handlers registered in the constructor switch panels through the Seletor. Unlike
 * PainelCardapioRetaguarda, Vender here checks no permission and the class has no Scale.
 */
namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Otus.Infraestrutura.ViewModels.MenuRapido;
    using Otus.Infraestrutura.ViewModels.MenuRapido.Events;

    public class PainelMenuRapidoRetaguarda : PainelMenuRapido<ItemMenuRapidoSelecionadoRetaguardaEvent>
    {
        public PainelMenuRapidoRetaguarda(IMenuRapidoRepositoryRead cardapioRepositoryRead, IEventPublisher eventPublisher,
            Seletor<IPainel> seletor) : base(cardapioRepositoryRead, eventPublisher, seletor)
        {
            // A confirmed sale switches back to PainelMenuRapidoBase before the sale event is
            // published.
            eventPublisher.GetEvent<VenderItemMenuRapidoRetaguardaEvent>(e =>
            {
                seletor.Selecionar<PainelMenuRapidoBase>();
                PublicarEventoVenderItemMenuRapido(e.ItemMenuRapidoViewModel);
            });

            eventPublisher.GetEvent<ItemMenuRapidoSelecionadoAdicionaisRetaguardaEvent>(e =>
            {
                seletor.Selecionar<PainelMenuRapidoAdicionaisRetaguarda>();
            });

            eventPublisher.GetEvent<ItemMenuRapidoSelecionadoComponentesRetaguardaEvent>(e =>
            {
                this.SelecionarOpcionais(seletor, e);
            });
        }

        protected override void Vender(ItemMenuRapidoViewModel arg)
        {
            // Groups take priority over optional components, so an item with both reaches only the
            // groups panel.
            if (arg.ItemMenuRapido.GruposMenu.Any())
            {

                EventPublisher.Publish(new ItemMenuRapidoSelecionadoAdicionaisRetaguardaEvent(arg));
                return;

            }

            if (arg.ItemMenuRapido.Componentes.Any(x => x.Opcional))
            {
                EventPublisher.Publish(new ItemMenuRapidoSelecionadoComponentesRetaguardaEvent(arg));
                return;

            }

            PublicarEventoVenderItemMenuRapido(arg);
        }
        /// <summary>
        /// The item is given to the components panel before that panel is selected, so it is ready
        /// when shown.
        /// </summary>
        protected override void SelecionarOpcionais(Seletor<IPainel> seletor, ItemMenuRapidoSelecionadoComponentesEvent e)
        {
            seletor.Get<PainelComponentesMenuRapidoRetaguarda>().SelecionouItemMenuRapido(e.ItemMenuRapidoViewModel);
            seletor.Selecionar<PainelComponentesMenuRapidoRetaguarda>();
        }
    }
}
