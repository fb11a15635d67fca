/*
 * Carries an event's values: a decimal amount, a text identifier, integer counters, a timestamp, a
 * letter code, a user number and a model text. The parameterless constructor leaves them all
 * empty. The longer one runs that constructor first through this() and then assigns each argument.
 * Only valorFundoDeCaixa and numeroFabricacao are required; the rest are optional.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public partial class EcfDepoisAbrirJornadaFiscalEventArgs : EventArgs
    {
        /// <summary>
        /// Reset to 0m by Inicializar. The longer constructor always sets it, because
        /// valorFundoDeCaixa has no default value.
        /// </summary>
        public decimal ValorFundoDeCaixa { get; set; }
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
        /// Runs Inicializar, which empties every value.
        /// </summary>
        public EcfDepoisAbrirJornadaFiscalEventArgs()
        {
            Inicializar(this);
        }

        /// <summary>
        /// Because of this(), Inicializar has already run when this body starts, so the assignments
        /// below decide every final value.
        /// </summary>
        public EcfDepoisAbrirJornadaFiscalEventArgs(decimal valorFundoDeCaixa, string numeroFabricacao, int coo = 0, DateTime dataHora = new DateTime(), int gnf = 0, int cer = 0, int grg = 0, string letraMf = "", int numeroUsuario = 0, string modelo = "") : this()
        {
            ValorFundoDeCaixa = valorFundoDeCaixa;
            NumeroFabricacao = numeroFabricacao;
            Coo = coo;
            DataHora = dataHora;
            Gnf = gnf;
            Cer = cer;
            Grg = grg;
            // A null letraMf becomes empty text. A null numeroFabricacao or modelo gets no such
            // check and is kept as null.
            LetraMf = letraMf ?? String.Empty;
            NumeroUsuario = numeroUsuario;
            Modelo = modelo;
        }

        /// <summary>
        /// Every value back to its empty state: texts empty, the rest zero or none.
        /// </summary>
        private static void Inicializar(EcfDepoisAbrirJornadaFiscalEventArgs args)
        {
            args.ValorFundoDeCaixa = default(decimal);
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
