/*
 * Defines an integer setting for the minutes of delay before a table reservation is cancelled; the
 * value and its label go to the Inteiro base.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TempoCancelamentoReserva : Inteiro
    {
        public TempoCancelamentoReserva(int valor)
            : base(valor, "Cancelar reserva da mesa após (minutos) de atraso")
        {
        }

        /// <summary>
        /// Without arguments the setting starts at 15 minutes, while the factory default is 0.
        /// </summary>
        public TempoCancelamentoReserva()
        {
            Valor = 15;
            ValorPadraoDeFabrica = 0;
        }
    }
}
