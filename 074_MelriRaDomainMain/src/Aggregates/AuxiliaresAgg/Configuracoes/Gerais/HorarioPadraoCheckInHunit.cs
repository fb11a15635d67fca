/*
 * Holds one date-time setting on the DataHora base.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    using System;
    using Tipos;

    public class HorarioPadraoCheckInHunit : DataHora
    {
        /// <summary>
        /// The full DateTime goes to the base unchanged, so any date part travels with the time of
        /// day.
        /// </summary>
        public HorarioPadraoCheckInHunit(DateTime valor)
            : base(valor, "Horário check-in padrão pra reservas Hunit")
        {
        }

        public HorarioPadraoCheckInHunit()
            : base()
        {
        }
    }
}
