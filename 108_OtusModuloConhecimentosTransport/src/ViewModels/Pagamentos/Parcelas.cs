/*
 * Keeps a list of payment installments in which later entries follow the choices made in an
 * earlier one. Installments added through AdicionarParcela are subscribed to
 * ParcelaPosicionadaEvent. When one raises that event, every installment with a higher Ordem is
 * positioned on the sender's selected Especies code and Contas Id.
 */
using MelriRa.Application.Main.Dto.Financeiros.Parcelas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Linq;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Pagamentos
{
    public class Parcelas : Lista<Parcela>
    {
        /// <summary>
        /// Unsubscribes and disposes each installment before clearing the list, so no installment
        /// is left wired to this list. Dispose depends on this.
        /// </summary>
        public void RemoverParcelas()
        {
            foreach (var item in Itens)
            {
                item.ParcelaPosicionadaEvent -= ParcelaOnParcelaPosicionadaEvent;
                item.Dispose();
            }
            this.Limpar();
        }

        public void AdicionarParcela(Parcela parcela)
        {
            // Only installments added through this method are wired to the event; items added
            // through the base Adicionar are not.
            parcela.ParcelaPosicionadaEvent += ParcelaOnParcelaPosicionadaEvent;
            base.Adicionar(parcela);
        }

        private void ParcelaOnParcelaPosicionadaEvent(object sender, EventArgs eventArgs)
        {
            var parcelaAlterada = sender as Parcela;
            // Example: if installment 1 of 3 selects an Especies entry, installments 2 and 3 are
            // positioned on that code, while installment 1 is left as it is.
            foreach (var parcela in base.Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem).ToListEmptyWhenNull())
            {
                if (parcelaAlterada?.Especies?.PossuiItemSelecionado ?? false)
                {
                    parcela.Especies.Posicionar(x => x.Codigo.Equals(parcelaAlterada.Especies.ItemSelecionado.Codigo));
                }

                if ((parcelaAlterada?.Contas.PossuiItemSelecionado ?? false))
                {
                    parcela.Contas.Posicionar(x => x.Id.Equals(parcelaAlterada.Contas.ItemSelecionado.Id));
                }
            }
        }

        public override void Dispose()
        {
            RemoverParcelas();
            base.Dispose();
        }
    }
}
