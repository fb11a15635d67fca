/*
 * Keeps the selected TipoComunicacao observed, so edits to its properties re-raise the list's
 * Valid notification. The ItemSelecionado setter unhooks the previous item, then calls the
 * inherited OnAlterouItemSelecionadoEvent. The AlterouItemSelecionadoEvent handler subscribes the
 * new item's PropertyChanged. Dispose detaches from every item and from the event.
 */
using System.Linq.Expressions;
using System.ComponentModel;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Other.PostoService.Infraestrutura.Types;

namespace MelriRa.Other.PostoService.Modulo.Posto.ViewModels.Paineis
{
    public class ListaTipoComunicacao : Lista<TipoComunicacao>
    {
        public ListaTipoComunicacao()
        {
            AlterouItemSelecionadoEvent += OnAlterouItemSelecionadoEvent;
        }
        private void OnAlterouItemSelecionadoEvent(object sender, TipoComunicacao tipoComunicacao)
        {
            // A cleared selection has nothing to watch.
            if (tipoComunicacao == null) return;
            tipoComunicacao.PropertyChanged += TipoComunicacaoOnPropertyChanged;
        }

        private void TipoComunicacaoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any property change on the watched item re-raises Valid, so bound validation of the
            // [Valid] selection is re-evaluated.
            RaisePropertyChanged(() => Valid);
        }

        [ValidAttribute]
        public override TipoComunicacao ItemSelecionado
        {
            get { return GetProperty(() => ItemSelecionado); }
            set
            {
                // Unhooking before the change means only the current selection can trigger Valid
                // updates.
                if (ItemSelecionado != null) ItemSelecionado.PropertyChanged -= TipoComunicacaoOnPropertyChanged;
                SetProperty(() => ItemSelecionado, value, () =>
                {
                    RaisePropertyChanged(() => PossuiItemSelecionado);
                    OnAlterouItemSelecionadoEvent(ItemSelecionado);
                });
            }
        }

        public override void Dispose()
        {           
            // Items that were never selected were never subscribed, and removing an absent handler
            // does nothing, so looping over all items is harmless.
            foreach (var item in Itens)
            {
                item.PropertyChanged -= TipoComunicacaoOnPropertyChanged;
            }
            AlterouItemSelecionadoEvent -= OnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
