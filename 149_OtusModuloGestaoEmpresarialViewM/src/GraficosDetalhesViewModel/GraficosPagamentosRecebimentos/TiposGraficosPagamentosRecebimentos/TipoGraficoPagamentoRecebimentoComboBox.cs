/*
 * Holds the selectable payments-and-receipts chart types for a combo box. The constructor adds
 * four items, preselects the first and registers a callback with the caller that pushes each new
 * data set into every item. Dispose releases the disposable items and empties the list.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosPagamentosRecebimentos.TiposGraficosPagamentosRecebimentos
{
    public class TipoGraficoPagamentoRecebimentoComboBox : BindableBase, IDisposable
    {
        public ObservableCollection<TipoGraficoPagamentoRecebimento> Itens { get; set; } = new ObservableCollection<TipoGraficoPagamentoRecebimento>();

        public TipoGraficoPagamentoRecebimentoComboBox(Action<Action<IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto>>> atualizarGraficosPagamentosRecebimentosAction)
        {
            Itens.Add(new TotalPorDia());
            Itens.Add(new TotalPorPeriodo());
            Itens.Add(new TotalRecebimentoPorPeriodo());
            Itens.Add(new TotalPagamentoNoPeriodo());

            // FirstOrDefault would return null on an empty list; here the four items added above
            // make the selection TotalPorDia.
            Selecionado = Itens.FirstOrDefault();
            // Registration comes after the items exist, so a caller that invokes the callback at
            // once still updates all four.
            atualizarGraficosPagamentosRecebimentosAction(AtualizarGraficos);
        }

        public TipoGraficoPagamentoRecebimento Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        private void AtualizarGraficos(IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> pagamentosRecebimentos)
        {
            // All items are refreshed, not only Selecionado, so changing the selection shows data
            // from the latest call without another update.
            foreach (var tipo in Itens)
            {
                tipo.AtualizarGrafico(pagamentosRecebimentos);
            }
        }

        public void Dispose()
        {
            // Only items that implement IDisposable are disposed; Clear then removes every item,
            // disposable or not.
            foreach (var item in Itens.OfType<IDisposable>())
            {
                item.Dispose();
            }

            Itens.Clear();
        }
    }
}
