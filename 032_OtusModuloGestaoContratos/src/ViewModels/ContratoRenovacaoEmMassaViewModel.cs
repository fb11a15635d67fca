/*
 * Wraps one contract as a row of the bulk renewal grid. It keeps the value the contract was loaded
 * with beside an editable new value and a computed new end date. A change of selection runs the
 * callback given by the owner, so the parent can refresh its selection count.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using System;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public class ContratoRenovacaoEmMassaViewModel : BindableBase
    {
        private readonly Action _alterouSelecao;

        public ContratoRenovacaoEmMassaViewModel(GestaoContratoDto dto, Action alterouSelecao)
        {
            Dto = dto;
            ValorOriginal = dto.Valor;
            Valor = dto.Valor;
            _alterouSelecao = alterouSelecao;
        }

        public GestaoContratoDto Dto { get; }
        public decimal ValorOriginal { get; }

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public DateTime NovaDataFinal
        {
            get { return GetProperty(() => NovaDataFinal); }
            set { SetProperty(() => NovaDataFinal, value); }
        }

        public void AplicarProrrogacao(int meses)
        {
            // The date is always counted from the Dto's current end date, so calling this again
            // replaces the result instead of adding to it. For example, 12 months on an end date
            // of 31 Jan gives 31 Jan of the next year.
            NovaDataFinal = Dto.DataFinal.AddMonths(meses);
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value, () => _alterouSelecao?.Invoke()); }
        }
    }
}
