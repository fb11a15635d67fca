using System;     

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public partial class EcfDepoisCancelarCupomFiscalEventArgs : EventArgs
    {
        public int Ccf { get; private set; }
        public int Coo { get; private set; }

        public EcfDepoisCancelarCupomFiscalEventArgs()
        {
            Inicializar(this);
        }

        /// <summary>
        /// Chains to this() so Inicializar runs first. The private setters mean outside code can
        /// only set Ccf and Coo here.
        /// </summary>
        public EcfDepoisCancelarCupomFiscalEventArgs(int ccf = 0, int coo = 0) : this()
        {
            Ccf = ccf;
            Coo = coo;
        }

        /// <summary>
        /// Every value back to its empty state: texts empty, the rest zero or none.
        /// </summary>
        private static void Inicializar(EcfDepoisCancelarCupomFiscalEventArgs args)
        {
            args.Ccf = default(int);
            args.Coo = default(int);
        }
    }
}
