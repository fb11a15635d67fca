/*
 * Holds one closing of a Turno: timestamp, note, amounts for each payment kind, Sangria,
 * Suprimento and a Total, with TurnoId linking it back to its Turno.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Turnos
{
    public class TurnoFechamento
    {
        public int Id { get; set; }
        public DateTime DataHoraFechamento { get; set; }
        public string Observacao { get; set; }
        public decimal TotalEspecie { get; set; }
        public decimal Cheque { get; set; }
        public decimal Cartao { get; set; }
        public decimal Convenio { get; set; }
        public decimal Vale { get; set; }
        public decimal Sangria { get; set; }
        public decimal Suprimento { get; set; }
        /// <summary>
        /// Total is stored as its own value, so nothing here keeps it equal to the sum of the other
        /// amounts.
        /// </summary>
        public decimal Total { get; set; }

        public int TurnoId { get; set; }
    }
}
