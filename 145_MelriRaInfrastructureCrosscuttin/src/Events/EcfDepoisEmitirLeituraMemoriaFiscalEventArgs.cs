using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisEmitirLeituraMemoriaFiscalEventArgs : EcfDepoisEmitirDocumentoBaseEventArgs
    {
        /// <summary>
        /// The printer's document fields, then the file the reading was written to.
        /// </summary>
        public EcfDepoisEmitirLeituraMemoriaFiscalEventArgs(string numeroFabricacao, string letraMf, string modelo, DateTime dataHora, int coo, int numeroUsuario, string arquivo)
            : base(numeroFabricacao, letraMf, modelo, dataHora, coo, numeroUsuario)
        {
            Arquivo = arquivo;
        }

        /// <summary>
        /// The file the reading was written to, as the driver returned it.
        /// </summary>
        public string Arquivo { get; private set; }
    }
}
