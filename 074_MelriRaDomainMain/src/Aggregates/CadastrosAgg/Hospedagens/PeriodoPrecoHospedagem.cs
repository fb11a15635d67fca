/*
 * Pairs a date with a decimal price. The parameterless constructor leaves Data at
 * DateTime.MinValue and Valor at 0.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens
{
    public class PeriodoPrecoHospedagem
    {
        public PeriodoPrecoHospedagem()
        {
            
        }

        public PeriodoPrecoHospedagem(DateTime data, decimal valor)
        {
            Data = data;
            Valor = valor;
        }

        public virtual DateTime Data { get; set; }
        public virtual decimal Valor { get; set; }
    }
}
