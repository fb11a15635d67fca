/*
 * Defines an integer setting, in hours, for the window in which a table may hold only one
 * reservation; the value and its label go to Inteiro.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas
{
    public class TempoIntervaloReserva : Inteiro
    {
        public TempoIntervaloReserva(int valor)
            : base(valor, "Não permitir mais de uma reserva na mesa no intervalo de (horas)")
        {
        }

        /// <summary>
        /// Without arguments the setting starts at 1 hour, against a factory default of 0.
        /// </summary>
        public TempoIntervaloReserva()
        {
            Valor = 1;
            ValorPadraoDeFabrica = 0;
        }
    }
}
