/*
 * Holds one share of a split bill: the amount it owes (Valor), the amount received and a payment
 * description, with change worked out as received minus owed. A selection toggle raises
 * AlterouItemSelecionadoEvent only while nothing has been received. Receiving any positive amount
 * clears the selection, so a paid share drops out of selection totals.
 */
using DevExpress.Mvvm;
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class ItemDivisaoConta : BindableBase
    {
        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value, () => OnAlterouItemSelecionadoEvent(this)); }
        }

        public event EventHandler<ItemDivisaoConta> AlterouItemSelecionadoEvent;

        public string DescricaoEspecie
        {
            get { return GetProperty(() => DescricaoEspecie); }
            set { SetProperty(() => DescricaoEspecie, value); }
        }

        public decimal Valor { get; set; }

        public decimal ValorRecebido
        {
            get { return GetProperty(() => ValorRecebido); }
            set { SetProperty(() => ValorRecebido, value, () =>
                {
                    RaisePropertyChanged(() => Troco);
                    // The new amount is already stored when this runs, so the deselection below
                    // raises no AlterouItemSelecionadoEvent.
                    if (value > 0)
                        Selecionado = false;
                }); }
        }

        public static ItemDivisaoConta Criar()
        {
            return new ItemDivisaoConta();
        }

        public decimal Troco
        {
            // For example, Valor 33.34 with ValorRecebido 50 gives 16.66; the result is negative
            // until enough has been received.
            get { return ValorRecebido - Valor; }
        }

        /// <summary>
        /// Sets the amount on this item and also returns a separate new item with the same amount;
        /// callers that add the result to a list add the new instance, not this one.
        /// </summary>
        public ItemDivisaoConta ComValor(decimal valor)
        {
            Valor = valor;
            return new ItemDivisaoConta
            {
                Valor = valor
            };
        }

        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        public bool PodeSelecionar()
        {
            return ValorRecebido == 0;
        }
       
        protected virtual void OnAlterouItemSelecionadoEvent(ItemDivisaoConta e)
        {
            if (ValorRecebido == 0)
                AlterouItemSelecionadoEvent?.Invoke(this, e);
        }
    }
}
