using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Raised after the pending transactions were undone, before the list is emptied.
    /// </summary>
    public class TefDepoisCancelarTransacoesEventArgs : EventArgs
    {
        public TefDepoisCancelarTransacoesEventArgs(TefRespostasPendentes respostasPendentes)
        {
            RespostasPendentes = respostasPendentes;
        }

        public TefRespostasPendentes RespostasPendentes { get; }
    }
}
