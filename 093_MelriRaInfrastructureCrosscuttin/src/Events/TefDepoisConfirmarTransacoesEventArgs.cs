using System;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Events
{
    /// <summary>
    /// Raised after the pending transactions were confirmed, before the list is emptied.
    /// </summary>
    public class TefDepoisConfirmarTransacoesEventArgs : EventArgs
    {
        public TefDepoisConfirmarTransacoesEventArgs(TefRespostasPendentes respostasPendentes)
        {
            RespostasPendentes = respostasPendentes;
        }

        public TefRespostasPendentes RespostasPendentes { get; }
    }
}
