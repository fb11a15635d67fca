/*
 * The constructor stores the raw results array, and the base class keeps the error, cancellation
 * and user state. Result turns the first element of that array into the ConfirmacaoRecebimento the
 * call returned.
 */
using System;
using System.ComponentModel;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
    /// <summary>
    /// Outcome of an asynchronous confirmarRecebimento call, handed to confirmarRecebimentoCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public class confirmarRecebimentoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal confirmarRecebimentoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ConfirmacaoRecebimento Result
        {
            get
            {
                // A cancelled or failed call throws here instead of casting results it may never
                // have filled.
                RaiseExceptionIfNecessary();
                return (ConfirmacaoRecebimento)results[0];
            }
        }
    }
}
