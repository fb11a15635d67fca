/*
 * Pairs a timestamp with a decimal amount, set in the constructor; TotalPorDia emits one per day
 * as a chart point.
 */
using System;

namespace Otus.Modulo.GestaoEmpresarial.ViewModels.GraficosDetalhesViewModel.GraficosBase
{
    public class DataHoraValor
    {
        public DataHoraValor(DateTime dataHora, decimal valor)
        {
            DataHora = dataHora;
            Valor = valor;
        }

        public DateTime DataHora { get; protected set; } 
        public decimal Valor { get; protected set; } 
    }
}
