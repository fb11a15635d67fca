/*
 * Routes the sale of a menu item through the panels. Vender checks permission. It then publishes
 * one of three events: one asking for add-ons, one asking for optional components, or the sale
 * itself. The constructor subscribes to these events so that each one switches the visible panel
 * through the shared Seletor. Scale shrinks the panel to 80% when the main window is narrower than
 * 1280 pixels.
 */
namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
    using MelriRa.Infrastructure.Crosscutting.Event;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using Otus.Infraestrutura.Models;
    using Otus.Infraestrutura.ViewModels.Restaurante;
    using Otus.Infraestrutura.ViewModels.Restaurante.Events;

    public class PainelCardapioRetaguarda : PainelCardapio<ItemCardapioSelecionadoRetaguardaEvent, ObservacaoSelecionadaRetaguardaEvent>
    {
        public PainelCardapioRetaguarda(ICardapioRepositoryRead cardapioRepositoryRead, IEventPublisher eventPublisher,
            Seletor<IPainel> seletor) : base(cardapioRepositoryRead, eventPublisher, seletor)
        {
            // When a sale is confirmed on another panel, this switches back to the menu panel
            // first and then publishes the sale for the item carried by the event.
            eventPublisher.GetEvent<VenderItemCardapioRetaguardaEvent>(e =>
            {
                seletor.Selecionar<PainelCardapioBase>();
                PublicarEventoVenderItemCardapio(e.ItemCardapioViewModel);
            });

            eventPublisher.GetEvent<ItemCardapioSelecionadoAdicionaisRetaguardaEvent>(e =>
            {
                seletor.Selecionar<PainelCardapioAdicionaisRetaguarda>();
            });

            eventPublisher.GetEvent<ItemCardapioSelecionadoComponentesRetaguardaEvent>(e =>
            {
                this.SelecionarOpcionais(seletor, e);
            });

            // The width is read once, at construction. For example, a 1024-wide window gives 0.8
            // and a 1280-wide one gives 1. Resizing the window afterwards does not change the
            // scale.
            this.Scale = Application.Current.MainWindow.ActualWidth >= 1280 ? new ScaleTransform(1, 1) : new ScaleTransform(0.8, 0.8);
        }

        public ScaleTransform Scale
        {
            get => this.GetProperty(() => this.Scale);
            set => this.SetProperty(() => this.Scale, value);
        }

        protected override void Vender(ItemCardapioViewModel arg)
        {
            // Either of the two permissions is enough. Without both, the request is ignored
            // silently and nothing is published.
            if (!DadosSistema.VerificarPermissao<Restaurante, Atualizar>() && !DadosSistema.VerificarPermissao<Restaurante, Adicionar>())
            {
                return;
            }

            // Add-ons take priority, so an item with both add-ons and optional components reaches
            // only the add-ons panel, through the handler registered in the constructor.
            if (arg.ItemCardapio.Adicionais.Any())
            {

                EventPublisher.Publish(new ItemCardapioSelecionadoAdicionaisRetaguardaEvent(arg));
                return;

            }

            if (arg.ItemCardapio.Componentes.Any(x => x.Opcional))
            {
                EventPublisher.Publish(new ItemCardapioSelecionadoComponentesRetaguardaEvent(arg));
                return;
            }

            PublicarEventoVenderItemCardapio(arg);
        }
        /// <summary>
        /// The item is handed to the components panel before that panel is selected, so it already
        /// has its item when it becomes visible.
        /// </summary>
        protected override void SelecionarOpcionais(Seletor<IPainel> seletor, ItemCardapioSelecionadoComponentesEvent e)
        {
            seletor.Get<PainelComponentesRetaguarda>().SelecionouItemCardapio(e.ItemCardapioViewModel);
            seletor.Selecionar<PainelComponentesRetaguarda>();
        }
    }
}
