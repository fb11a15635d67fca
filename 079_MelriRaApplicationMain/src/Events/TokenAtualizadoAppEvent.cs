/*
 * Holds the user names passed to the constructor; the sequence reference is stored as given and
 * readable only from outside.
 */
using System.Collections.Generic;

namespace MelriRa.Application.Main.Events
{
    public class TokenAtualizadoAppEvent
    {
        public IEnumerable<string> NomesUsuario { get; private set; }

        public TokenAtualizadoAppEvent(IEnumerable<string> nomesUsuario)
        {
            NomesUsuario = nomesUsuario;
        }
    }
}
