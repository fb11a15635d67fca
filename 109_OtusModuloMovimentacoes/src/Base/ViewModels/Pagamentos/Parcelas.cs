/*
 * Keeps a list of installments and links each one's positioned event to a handler. When one
 * installment's selection is positioned, every later installment copies its selected species and
 * account. Removal and disposal unhook the handlers first.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos
{
    public class Parcelas : MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Parcela>
    {
        #region Métodos
        public void RemoverParcelas()
        {
            foreach (var parcela in Itens)
            {
                // Unhooking before Dispose keeps the list from holding handlers on disposed
                // installments.
                parcela.ParcelaPosicionadaEvent -= ParcelaOnParcelaPosicionadaEvent;
                parcela.Dispose();
            }

            Limpar();
        }

        public void AdicionarParcela(Parcela parcela)
        {
            parcela.ParcelaPosicionadaEvent += ParcelaOnParcelaPosicionadaEvent;
            Adicionar(parcela);
        }

        private void ParcelaOnParcelaPosicionadaEvent(object sender, EventArgs eventArgs)
        {
            var parcelaAlterada = sender as Parcela;

            // Only installments with a higher Ordem follow the change. For example, positioning
            // installment 2 of 4 updates installments 3 and 4. If the sender is not a Parcela, the
            // comparison with null is false and nothing is updated.
            var parcelas =
                Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem).ToListEmptyWhenNull();

            foreach (var parcela in parcelas)
            {
                if (parcelaAlterada?.Especies?.PossuiItemSelecionado == true)
                    parcela.Especies.Posicionar(x => x.Codigo.Equals(parcelaAlterada.Especies.ItemSelecionado.Codigo));

                if (parcelaAlterada?.Contas.PossuiItemSelecionado == true)
                    parcela.Contas.Posicionar(x => x.Id.Equals(parcelaAlterada.Contas.ItemSelecionado.Id));
            }
        }
        #endregion

        #region Implementação IDisposable
        public override void Dispose()
        {
            // Unhooking and disposing the items comes before the base disposal, while Itens still
            // holds them.
            RemoverParcelas();
            base.Dispose();
        }
        #endregion
    }
}
