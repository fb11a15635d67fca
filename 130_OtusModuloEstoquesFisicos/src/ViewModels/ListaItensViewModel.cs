using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels.ListasItemNaFicha;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    /// <summary>
    /// Item list of an internal movement; each ItemViewModel re-raises the two validation flags
    /// when its quantity changes, so save rules track edits.
    /// </summary>
    public class ListaItensViewModel : ListaItensNaFichaBase<ItemViewModel, EstoqueFisicoMovimentacaoInternaItemDto>
    {
        /// <summary>
        /// Construtor padrão.
        /// </summary>
        /// <param name="itens">Itens da lista.</param>
        public ListaItensViewModel(IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto> itens)
            : base(itens)
        {
        }

        /// <summary>
        /// Cria o item.
        /// </summary>
        /// <param name="item">Item.</param>
        protected override ItemViewModel CriarItem(EstoqueFisicoMovimentacaoInternaItemDto item)
        {
            var itemViewModel = new ItemViewModel(item, RemoverItemViewModel);
            itemViewModel.PropertyChanged += ItemViewModelOnPropertyChanged;

            return itemViewModel;
        }

        /// <summary>
        /// Detecta as mudanças de propriedade do item view model.
        /// </summary>
        /// <param name="sender">Quem enviou a notificação.</param>
        /// <param name="propertyChangedEventArgs">Dados da mudança.</param>
        private void ItemViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only quantity edits affect ItensValidos and ItensQuantidadeValidos, so other
            // property changes are ignored.
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(ItemViewModel.Quantidade)))
            {
                return;
            }

            RaisePropertyChanged(() => ItensValidos);
            RaisePropertyChanged(() => ItensQuantidadeValidos);
        }

        /// <summary>
        /// Remove o item view model.
        /// </summary>
        /// <param name="item">Item a ser removido.</param>
        private void RemoverItemViewModel(object item)
        {
            // A non-ItemViewModel still goes to the base removal; only the handler detach is
            // skipped.
            var itemViewModel = item as ItemViewModel;
            if (HelperObject.IsNotNull(itemViewModel))
            {
                // Detaching here keeps a removed item from raising list validation after it leaves
                // the list.
                itemViewModel.PropertyChanged -= ItemViewModelOnPropertyChanged;
            }

            RemoverItemListaPesquisa(item);
        }

        /// <summary>
        /// Pesquisar item na lista.
        /// </summary>
        /// <param name="informacao">Informação.</param>
        public override void Pesquisar(string informacao)
        {
            // Null or empty search text restores every item.
            if (string.IsNullOrEmpty(informacao))
            {
                AdicionarItensPesquisa(Itens);
                return;
            }

            // Exact code match wins, ignoring accents and case; the description search below runs
            // only when no code matches.
            var itensFiltrados = Itens.Where(
                        i => HelperString.RemoveDiacritics(i.CodigoInterno).ToLower().Equals(HelperString.RemoveDiacritics(informacao).ToLower()));
            
            if (itensFiltrados.Any())
            {
                AdicionarItensPesquisa(itensFiltrados);
                return;
            }

            // Fallback: description contains the text, again ignoring accents and case, so "cafe"
            // finds "Café Torrado".
            itensFiltrados = from i in Itens
                             let key1 = HelperString.RemoveDiacritics(i.Descricao).ToLower()
                             let key2 = HelperString.RemoveDiacritics(informacao).ToLower()
                             where key1.Contains(key2)
                             select i;

            AdicionarItensPesquisa(itensFiltrados);
        }

        /// <summary>
        /// Adiciona itens na pesquisa.
        /// </summary>
        /// <param name="lista">Itens a serem adicionados.</param>
        private void AdicionarItensPesquisa(IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto> lista)
        {
            // Each search builds new ItemViewModels through CriarItem, so every result item gets
            // its own handler subscription.
            AdicionarListaPesquisa(
                                lista.Select(CriarItem)
                                    .ToListEmptyWhenNull());

            // The visible list changed, so both flags are re-evaluated.
            RaisePropertyChanged(() => ItensValidos);
            RaisePropertyChanged(() => ItensQuantidadeValidos);
        }

        /// <summary>
        /// Itens válidos para gravar o lançamento.
        /// </summary>
        [Range(typeof(bool), "true", "true", ErrorMessage = "Existe itens inválidos na lista.")]
        public bool ItensValidos
        {
            get
            {
                // Checks only the items in the current search result; an empty result counts as
                // valid.
                return ListaPesquisa.Itens.All(x => x.QuantidadeValida);
            }
        }

        /// <summary>
        /// Itens válidos com quantidade de destino para gravar o lançamento.
        /// </summary>
        [Range(typeof(bool), "true", "true", ErrorMessage = "Nenhuma quantidade de destino foi informada.")]
        public bool ItensQuantidadeValidos
        {
            get
            {
                // At least one shown item must have a positive quantity; an empty result fails
                // this rule.
                return ListaPesquisa.Itens.Any(x => x.Quantidade > 0);
            }
        }
    }
}
