/*
 * Carries the base document fields of a printed X reading to event handlers, and adds no data of
 * its own.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfDepoisEmitirLeituraXEventArgs : EcfDepoisEmitirDocumentoBaseEventArgs
    {
        public EcfDepoisEmitirLeituraXEventArgs(
            string numeroFabricacao, string letraMf, string modelo, DateTime dataHora, int coo, int numeroUsuario)
            : base(numeroFabricacao, letraMf, modelo, dataHora, coo, numeroUsuario)
        {
        }
    }
}
