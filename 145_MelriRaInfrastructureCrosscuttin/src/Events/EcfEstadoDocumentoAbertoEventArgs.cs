/*
 * Event data that carries a document state to event handlers.
 */
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    public class EcfEstadoDocumentoAbertoEventArgs : EventArgs
    {
        public Ecf.Types.EcfTipo.EstadoDocumento EstadoDocumento { get; private set; }

        /// <summary>
        /// Leaves EstadoDocumento at its default value. The private setter means only the
        /// constructor can set it.
        /// </summary>
        public EcfEstadoDocumentoAbertoEventArgs() { }

        public EcfEstadoDocumentoAbertoEventArgs(Ecf.Types.EcfTipo.EstadoDocumento estadoDocumento)
        {
            EstadoDocumento = estadoDocumento;
        }
    }
}
