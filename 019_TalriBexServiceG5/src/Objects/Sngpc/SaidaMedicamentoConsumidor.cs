/*
 * Medicine outflow to a consumer, tied to a movement by MovimentacaoId. It holds a notification
 * number, a prescription type and date, a use type and an exit date.
 */
using TalriBex.ServiceG5.Types;
using System;

namespace TalriBex.ServiceG5.Objects.Sngpc
{
    public class SaidaMedicamentoConsumidor
    {
        public int Id { get; set; }

        public string Notificacao { get; set; }

        public TipoReceituario TipoReceituarioMedicamento { get; set; }

        public DateTime Prescricao { get; set; }

        public UsoMedicamento TipoUso { get; set; }

        public DateTime DataSaida { get; set; }

        public int MovimentacaoId { get; set; }

        /// <summary>
        /// The patient, prescriber and customer parts are each held both as an object and as an id,
        /// and these are set independently here.
        /// </summary>
        public SaidaMedConsumidorPaciente SaidaMedicamentoConsumidorPaciente { get; set; }

        public int SaidaMedConsumidorPacienteId { get; set; }

        public SaidaMedConsumidorPrescritor SaidaMedicamentoConsumidorPrescritor { get; set; }

        public int SaidaMedConsumidorPrescritorId { get; set; }

        public SaidaMedConsumidorCliente SaidaMedicamentoConsumidorCliente { get; set; }

        public int SaidaMedConsumidorClienteId { get; set; }
    }
}
