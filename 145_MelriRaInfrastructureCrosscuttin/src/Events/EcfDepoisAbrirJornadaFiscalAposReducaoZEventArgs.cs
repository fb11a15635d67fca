/*
 * Carries a fixed set of values with an event: a text identifier, several integer counters, a
 * timestamp, a letter code, a user number and a model text. Both constructors start from the empty
 * state set by Inicializar. The longer constructor then overwrites every value with its arguments.
 */
using System;      

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public partial class EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs : EventArgs
    {
        public string NumeroFabricacao { get; set; }
        public int Coo { get; set; }
        public DateTime DataHora { get; set; }
        public int Gnf { get; set; }
        public int Cer;
        public int Grg;
        public string LetraMf;
        public int NumeroUsuario;
        public string Modelo { get; set; }

        /// <summary>
        /// The parameterless constructor runs Inicializar, which empties every value.
        /// </summary>
        public EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs()
        {
            Inicializar(this);
        }

        /// <summary>
        /// The : this() chain runs Inicializar before this body, so each assignment below replaces
        /// an already emptied value. Omitted optional arguments give zero, empty text, or
        /// DateTime.MinValue for new DateTime().
        /// </summary>
        public EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs(string numeroFabricacao, int coo = 0, DateTime dataHora = new DateTime(), int gnf = 0, int cer = 0, int grg = 0, string letraMf = "", int numeroUsuario = 0, string modelo = "") : this()
        {
            NumeroFabricacao = numeroFabricacao;
            Coo = coo;
            DataHora = dataHora;
            Gnf = gnf;
            Cer = cer;
            Grg = grg;
            // Only letraMf gets a null check, which turns null into empty text. A null
            // numeroFabricacao or modelo is stored as null.
            LetraMf = letraMf ?? String.Empty;
            NumeroUsuario = numeroUsuario;
            Modelo = modelo;
        }

        /// <summary>
        /// Every value back to its empty state: texts empty, the rest zero or none.
        /// </summary>
        private static void Inicializar(EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs args)
        {
            args.NumeroFabricacao = string.Empty;
            args.Coo = default(int);
            args.DataHora = default(DateTime);
            args.Gnf = default(int);
            args.Cer = default(int);
            args.Grg = default(int);
            args.LetraMf = string.Empty;
            args.NumeroUsuario = default(int);
            args.Modelo = string.Empty;
        }
    }
}
