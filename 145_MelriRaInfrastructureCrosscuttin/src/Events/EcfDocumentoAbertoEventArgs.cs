using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Events
{
    /// <summary>
    /// Evento ocorrido quando o documento aberto
    /// </summary>
    public class EcfDocumentoAbertoEventArgs : EventArgs
    {
        /// <summary>
        /// Tipo de documento
        /// </summary>
        public EcfTipo.Documento Documento { get; private set; }

        /// <summary>
        /// Construtor padrão
        /// </summary>
        public EcfDocumentoAbertoEventArgs()
            : this(default(EcfTipo.Documento)) { }

        /// <summary>
        /// Construtor com parâmetros
        /// </summary>
        /// <param name="documento">Tipo de documento</param>
        public EcfDocumentoAbertoEventArgs(EcfTipo.Documento documento)
        {
            // The parameterless constructor passes the enum's zero value, so an event built with
            // it reports whichever Documento member has the value 0.
            Documento = documento;
        }
    }
}
