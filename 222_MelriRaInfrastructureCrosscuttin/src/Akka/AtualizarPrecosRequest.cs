/*
 * Message carrying a sequence of string keys paired with decimal prices. The sequence is stored as
 * given and is not enumerated.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class AtualizarPrecosRequest
    {
        public AtualizarPrecosRequest(IEnumerable<KeyValuePair<string, decimal>> lista)
        {
            Lista = lista;
        }

        public IEnumerable<KeyValuePair<string, decimal>> Lista { get; }
    }
}
