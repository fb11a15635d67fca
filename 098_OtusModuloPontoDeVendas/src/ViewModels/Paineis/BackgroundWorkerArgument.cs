/*
 * Pairs a parameterless delegate with an optional message, which is null when omitted, for Acao to
 * carry as its work.
 */
using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class BackgroundWorkerArgument
    {
        public BackgroundWorkerArgument(Action action, string message = null)
        {
            Action = action;
            Message = message;
        }

        public Action Action { get; }
        public string Message { get; }
    }
}
