/*
 * Interaction item over a list of stock items whose own Quantidade tracks the sum of the items'
 * quantities. It subscribes to each item at construction, so the list passed in must be non-null
 * and later additions are not tracked. A quantity given through SetarQuantidadeInformada is copied
 * onto lot items when they raise UsarQuantidadeInformadaEvent.
 */
using System;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa ums item de interação contendo uma lista de estoque
    /// </summary>
    public class ItemInteracaoListaEstoque : ItemInteracaoBase<ItemInteracaoListaEstoque, Lista<ItemBase>>
    {
        /// <summary>
        /// Only values above zero are applied; Limpar sets -1 to switch the copying off and hide
        /// it.
        /// </summary>
        private decimal _quantidadeInformada;

        public ItemInteracaoListaEstoque()
        {
        }

        public ItemInteracaoListaEstoque(string descricao, Lista<ItemBase> valor) : base(descricao, valor)
        {
            foreach (var itemEstoque in valor.Itens)
            {
                itemEstoque.WhenAlterouQuantidade.Subscribe(x =>
                {
                    // Recomputes from every item rather than adding a delta, e.g. items at 2 and
                    // 3.5 give 5.5.
                    Quantidade = Valor.Itens.Sum(z => z.Quantidade);
                });

                itemEstoque.UsarQuantidadeInformadaEvent += ItemOnUsarQuantidadeInformadaEvent;
            }
        }

        private void ItemOnUsarQuantidadeInformadaEvent(object sender, EventArgs eventArgs)
        {
            var itemLote = sender as ItemLote;
            // Senders that are not ItemLote are ignored.
            if (itemLote.IsNotNull() && _quantidadeInformada > 0)
            {
                itemLote.Quantidade = _quantidadeInformada;
            }
        }

        public bool MostrarQuantidadeInformada => _quantidadeInformada > 0;

        /// <summary>
        /// Quantidade
        /// </summary>
        public decimal Quantidade
        {
            get { return GetProperty(() => Quantidade); }
            set { SetProperty(() => Quantidade, value); }
        }

        /// <summary>
        /// Not carried over by Build, so call it on the built instance.
        /// </summary>
        public ItemInteracaoListaEstoque SetarQuantidadeInformada(decimal quantidadeInformada)
        {
            _quantidadeInformada = quantidadeInformada;
            return this;
        }

        public override void Limpar()
        {
            _quantidadeInformada = -1;
            Valor.Limpar();
        }
    }
}
