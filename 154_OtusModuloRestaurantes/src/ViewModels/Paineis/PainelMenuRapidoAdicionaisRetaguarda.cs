/*
 * Add-ons panel for quick-menu items on the Retaguarda side. It listens for the Retaguarda add-on
 * selection event and passes each selected item to the base handler. When the panel is abandoned
 * it uses the selector's history to decide which panel to return to.
 */
using System;
using System.Linq;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Restaurantes.ViewModels.Paineis
{
    public class PainelMenuRapidoAdicionaisRetaguarda : PainelMenuRapidoAdicionais<VenderItemMenuRapidoRetaguardaEvent, ItemMenuRapidoSelecionadoComponentesRetaguardaEvent>
    {
        /// <summary>
        /// Kept here because this base constructor receives only the publisher, and Abandonar needs
        /// the selector.
        /// </summary>
        private readonly Seletor<IPainel> _seletor;
        public PainelMenuRapidoAdicionaisRetaguarda(IEventPublisher eventPublisher, Seletor<IPainel> seletor) : base(eventPublisher)
        {
            _seletor = seletor;
            eventPublisher.GetEvent<ItemMenuRapidoSelecionadoAdicionaisRetaguardaEvent>().Subscribe(itemEvent =>
            {
                SelecionouItemMenuRapido(itemEvent.ItemMenuRapidoViewModel);
            });
        }

        /// <summary>
        /// Returns to the quick-menu panel if any panel in the selector's history is a
        /// PainelMenuRapidoBase; otherwise falls back to the menu panel.
        /// </summary>
        protected override void Abandonar()
        {
            if (_seletor.Historico.Any(x => HelperObject.Is<PainelMenuRapidoBase>(x)))
                _seletor.Selecionar<PainelMenuRapidoRetaguarda>();
            else
                _seletor.Selecionar<PainelCardapioRetaguarda>();

        }
    }
}
