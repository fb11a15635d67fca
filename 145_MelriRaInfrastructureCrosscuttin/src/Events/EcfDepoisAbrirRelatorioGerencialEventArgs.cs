/*
 * Carries an event's values: a timestamp, integer counters, a text identifier, a letter code, a
 * model text and a user number. Only DataHora can be changed after construction. Every other value
 * has a private setter, so it stays as the constructor that built the object left it.
 */
using System;      

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public partial class EcfDepoisAbrirRelatorioGerencialEventArgs : EventArgs
    {
        /// <summary>
        /// This is the only property with a public setter, so callers may replace the timestamp
        /// later; the properties below are read-only outside the class.
        /// </summary>
        public DateTime DataHora { get; set; }
        public int Cer { get; private set; }
        public int Coo { get; private set; }
        public int Gnf { get; private set; }
        public int Grg { get; private set; }
        public string NumeroFabricacao { get; private set; }
        public string LetraMf { get; private set; }
        public string Modelo { get; private set; }
        public int NumeroUsuario { get; private set; }

        public EcfDepoisAbrirRelatorioGerencialEventArgs()
        {
            Inicializar(this);
        }

        /// <summary>
        /// dataHora is the only required argument, and the others default to zero or empty text.
        /// Because of this(), all values are emptied before they are assigned.
        /// </summary>
        public EcfDepoisAbrirRelatorioGerencialEventArgs(DateTime dataHora, int cer = 0, int coo = 0, int gnf = 0, int grg = 0, string numeroFabricacao = "", string letraMf = "", string modelo = "", int numeroUsuario = 0) : this ()
        {
            DataHora = dataHora;
            Cer = cer;
            Coo = coo;
            Gnf = gnf;
            Grg = grg;
            NumeroFabricacao = numeroFabricacao;
            // A null letraMf becomes empty text, while a null numeroFabricacao or modelo passed
            // explicitly stays null.
            LetraMf = letraMf ?? String.Empty;
            Modelo = modelo;
            NumeroUsuario = numeroUsuario;
        }

        /// <summary>
        /// Every value back to its empty state: texts empty, the rest zero or none.
        /// </summary>
        private static void Inicializar(EcfDepoisAbrirRelatorioGerencialEventArgs args)
        {
            // Inicializar can write the private setters because it is a member of this class, even
            // though it is static.
            args.DataHora = default(DateTime);
            args.Cer = default(int);
            args.Coo = default(int);
            args.Gnf = default(int);
            args.Grg = default(int);
            args.NumeroFabricacao = string.Empty;
            args.LetraMf = string.Empty;
            args.Modelo = string.Empty;
            args.NumeroUsuario = default(int);
        }
    }
}
