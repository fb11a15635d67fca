/*
 * The results array is kept as given, together with the error, cancellation flag and user state
 * held by the base class. Result returns its first element, cast to ConfirmacaoEstorno.
 */
using System;
using System.ComponentModel;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
    /// <summary>
    /// Outcome of an asynchronous executarEstorno call, handed to executarEstornoCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public class executarEstornoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal executarEstornoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ConfirmacaoEstorno Result
        {
            get
            {
                // This stops with an exception when the call failed or was cancelled, so Result is
                // only read after a successful completion.
                RaiseExceptionIfNecessary();
                return (ConfirmacaoEstorno)results[0];
            }
        }
    }
}
