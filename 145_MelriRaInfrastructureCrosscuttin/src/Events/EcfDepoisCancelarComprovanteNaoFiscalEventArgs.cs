using System;      

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public partial class EcfDepoisCancelarComprovanteNaoFiscalEventArgs : EventArgs
    {
        public int Coo { get; set; }
        public int Gnf { get; set; }

        public EcfDepoisCancelarComprovanteNaoFiscalEventArgs()
        {
            Inicializar(this);
        }

        /// <summary>
        /// Chains to this() so Inicializar runs first, after which coo and gnf replace whatever it
        /// set. The default for each is 0.
        /// </summary>
        public EcfDepoisCancelarComprovanteNaoFiscalEventArgs(int coo = 0, int gnf = 0) : this()
        {
            Coo = coo;
            Gnf = gnf;
        }

        /// <summary>
        /// Every value back to its empty state: texts empty, the rest zero or none.
        /// </summary>
        private static void Inicializar(EcfDepoisCancelarComprovanteNaoFiscalEventArgs args)
        {
            args.Coo = default(int);
            args.Gnf = default(int);
        }
    }
}
