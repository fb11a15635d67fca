/*
 * Holds the start and end readings for one nozzle, derives the dispensed volume from them, and
 * prints all three as one fixed-format text line.
 */
using System;
using MongoDB.Bson;

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Concentrador;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public class Encerrante
    {
        public Encerrante(decimal encerranteInicial, decimal encerranteFinal, int numeroBico)
        {
            NumeroBico = numeroBico;
            EncerranteInicial = encerranteInicial;
            EncerranteFinal = encerranteFinal;
        }

        public Encerrante()
        {
        }

        public virtual Int32 NumeroBico { get; }

        public virtual Decimal EncerranteInicial { get; }

        /// <summary>
        /// This is the only settable property, so the end reading can be advanced after
        /// construction while the nozzle and start reading stay fixed.
        /// </summary>
        public virtual Decimal EncerranteFinal { get; set; }

        /// <summary>
        /// Computed on every read. For example, 1000.500 to 1012.750 gives 12.250, and an end below
        /// the start gives a negative volume.
        /// </summary>
        public virtual Decimal Volume => EncerranteFinal - EncerranteInicial;

        /// <summary>
        /// For nozzle 3, start 1000.5 and end 1012.75 this gives "#CE:B03 EI0001000.500
        /// EF0001012.750 V12.250", with the decimal separator taken from the current culture.
        /// </summary>
        public override string ToString() => String.Format("#CE:B{0:00} EI{1:0000000.000} EF{2:0000000.000} V{3:0.000}", NumeroBico, EncerranteInicial, EncerranteFinal, Volume);
    }
}
