/*
 * A fiscal document state that exposes its shortcut texts and an operator message.
 */
using System.Collections.Generic;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IEstadoDocumentoFiscal
    {
        IEnumerable<string> Atalhos { get; }
        string MensagemOperador { get; }
    }
}
