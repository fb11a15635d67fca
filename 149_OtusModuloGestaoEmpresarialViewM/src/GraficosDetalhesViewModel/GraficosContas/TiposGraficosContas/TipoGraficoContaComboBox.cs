/*
 * Offers the chart types for one account's movements, in the order TotalPorDia then
 * TotalPorPeriodo, each computing its data at construction. Selecionado is filled in later.
 * Dispose disposes the items that implement IDisposable and empties the list.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosContas.TiposGraficosContas
{
    public class TipoGraficoContaComboBox : BindableBase, IDisposable
    {
        public ObservableCollection<TipoGraficoConta> Itens { get; set; } = new ObservableCollection<TipoGraficoConta>();

        public TipoGraficoContaComboBox(IEnumerable<MovimentoDto> movimentosConta)
        {
            Itens.Add(new TotalPorDia(movimentosConta));
            Itens.Add(new TotalPorPeriodo(movimentosConta));

            // Selects the first item after a 500 ms wait, in a continuation on the constructing
            // thread's SynchronizationContext. The object must therefore be built on a thread that
            // has one, such as the UI thread.
            Task.Factory.StartNew(() => { Thread.Sleep(500); }).ContinueWith(x => { Selecionado = Itens.FirstOrDefault(); }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public TipoGraficoConta Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public void Dispose()
        {
            foreach (var item in Itens.OfType<IDisposable>())
            {
                item.Dispose();
            }

            Itens.Clear();
        }
    }
}
