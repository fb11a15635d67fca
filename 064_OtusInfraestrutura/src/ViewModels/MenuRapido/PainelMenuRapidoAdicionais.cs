/*
 * Handles confirmation of the add-on panel for one quick-menu item. Confirmar checks each group's
 * minimum and then maximum selection totals, and at the first failure it shows a dialog and stops.
 * On success it copies the panel's selections and observations into the item view model. It then
 * publishes an event of one of the two generic types, chosen by whether the item has optional
 * components. Both event types are created by reflection, so each needs a constructor that takes
 * the item view model.
 */
using System;
using System.Linq;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.MenuRapido.Events;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    public class
        PainelMenuRapidoAdicionais<TVenderItemEvent, TComponentesEvent> : PainelMenuRapidoAdicionaisBase
        where TVenderItemEvent : VenderItemMenuRapidoEvent
        where TComponentesEvent : ItemMenuRapidoSelecionadoComponentesEvent
    {
        public PainelMenuRapidoAdicionais(IEventPublisher eventPublisher) :
            base(eventPublisher)
        {
        }

        /// <summary>
        /// Minimum checks run before maximum checks, so a selection that breaks both reports only
        /// the minimum.
        /// </summary>
        protected override void Confirmar()
        {
            if(!ValidarMinimoGrupo())
                return;

            if (!ValidarMaximoGrupo())
                return;

            this.ItemMenuRapidoViewModel.AdicionarItemSelecionados(Selecionados.Itens);
            this.ItemMenuRapidoViewModel.AdicionarObservacoes(Observacoes.Itens);

            // When at least one component is marked optional, the components event is published
            // instead of the sale event.
            if (this.ItemMenuRapidoViewModel.Componentes.Itens.Any(x => x.Opcional))
                EventPublisher.Publish(Activator.CreateInstance(typeof(TComponentesEvent), this.ItemMenuRapidoViewModel) as TComponentesEvent);
            else
                EventPublisher.Publish(Activator.CreateInstance(typeof(TVenderItemEvent), this.ItemMenuRapidoViewModel) as TVenderItemEvent);

        }

        /// <summary>
        /// Abandoning leaves the item view model and its selections unchanged.
        /// </summary>
        protected override void Abandonar()
        {
        }

        /// <summary>
        /// For each group with a minimum above zero, this sums Quantidade over the selected add-ons
        /// whose group reference matches; e.g. a minimum of 2 with one selection of quantity 1
        /// gives 1 &lt; 2, and the dialog asks for at least "2 itens".
        /// </summary>
        private Boolean ValidarMinimoGrupo()
        {
            foreach (var grupoComplementoMenuRapido in this.ItemMenuRapidoViewModel.GruposAdicionais.Itens.Where(x => x.QuantidadeMinima > 0))
            {
                if (Selecionados.Itens.Where(x => x.Grupo.GrupoMenuReferencia.Equals(grupoComplementoMenuRapido.GrupoMenuReferencia)).Sum(y => y.Quantidade) < grupoComplementoMenuRapido.QuantidadeMinima)
                {
                    var quantidadeMinima = grupoComplementoMenuRapido.QuantidadeMinima == 1
                                               ? $"{grupoComplementoMenuRapido.QuantidadeMinima} item"
                                               : $"{grupoComplementoMenuRapido.QuantidadeMinima} itens";

                    DialogoFactory.MostrarDialogoConfirma($"Você deve escolher pelo menos {quantidadeMinima} no grupo {grupoComplementoMenuRapido.Descricao}", false);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Groups with a maximum of zero or less are not checked; e.g. a maximum of 1 with two
        /// selections of quantity 1 gives 2 &gt; 1, and the message uses the singular "1 item".
        /// </summary>
        private Boolean ValidarMaximoGrupo()
        {
            foreach (var grupoComplementoMenuRapido in this.ItemMenuRapidoViewModel.GruposAdicionais.Itens.Where(x => x.QuantidadeMaxima > 0))
            {
                if (Selecionados.Itens.Where(x => x.Grupo.GrupoMenuReferencia.Equals(grupoComplementoMenuRapido.GrupoMenuReferencia)).Sum(y => y.Quantidade) > grupoComplementoMenuRapido.QuantidadeMaxima)
                {
                    var quantidadeMaxima = grupoComplementoMenuRapido.QuantidadeMaxima == 1
                                               ? $"{grupoComplementoMenuRapido.QuantidadeMaxima} item"
                                               : $"{grupoComplementoMenuRapido.QuantidadeMaxima} itens";

                    DialogoFactory.MostrarDialogoConfirma($"Você deve escolher no máximo {quantidadeMaxima} no grupo {grupoComplementoMenuRapido.Descricao}", false);

                    return false;
                }
            }

            return true;
        }
    }   
}
