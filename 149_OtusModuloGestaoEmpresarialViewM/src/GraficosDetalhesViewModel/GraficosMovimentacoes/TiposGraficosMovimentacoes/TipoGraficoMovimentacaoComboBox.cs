/*
 * Holds six chart types in a fixed order and selects the first one. It registers a single refresh
 * method that recomputes the data of every item whenever the supplied action invokes it, so
 * changing the selection needs no recomputation. Dispose disposes the items that implement
 * IDisposable and then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosMovimentacoes.TiposGraficosMovimentacoes
{
    public class TipoGraficoMovimentacaoComboBox : BindableBase, IDisposable
    {
        public ObservableCollection<TipoGraficoMovimentacao> Itens { get; set; } = new ObservableCollection<TipoGraficoMovimentacao>();

        public TipoGraficoMovimentacaoComboBox(Action<Action<IEnumerable<MovimentacaoGraficoDto>>> atualizarGraficosAction)
        {
            Itens.Add(new TotalPorDia());
            Itens.Add(new TotalPorPeriodo());
            Itens.Add(new TotalEntradaPorDia());
            Itens.Add(new TotalEntradaPorPeriodo());
            Itens.Add(new TotalSaidaPorDia());
            Itens.Add(new TotalSaidaPorPeriodo());

            // Six items were just added, so this is never null; TotalPorDia starts selected.
            Selecionado = Itens.FirstOrDefault();

            // Registration comes after the list is filled, so a callback invoked right away still
            // reaches all six items.
            atualizarGraficosAction(AtualizarGraficos);
        }

        public TipoGraficoMovimentacao Selecionado
        {
            get => GetProperty(() => Selecionado);
            set => SetProperty(() => Selecionado, value);
        }

        private void AtualizarGraficos(IEnumerable<MovimentacaoGraficoDto> movimentacoes)
        {
            // Every item is recomputed, not only the selected one.
            foreach (var item in Itens)
                item.AtualizarGrafico(movimentacoes);
        }

        public void Dispose()
        {
            foreach (var item in Itens.OfType<IDisposable>())
                item.Dispose();

            Itens.Clear();
        }
    }
}
