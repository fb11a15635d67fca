/*
 * The internal constructor keeps the call's results array beside the error, cancellation flag and
 * user state that the base class holds. Result reads the first element of that array as a
 * ConfirmacaoAutorizacao.
 */
using System;
using System.ComponentModel;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
    /// <summary>
    /// Outcome of an asynchronous confirmarAutorizacao call, handed to confirmarAutorizacaoCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public class confirmarAutorizacaoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal confirmarAutorizacaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public ConfirmacaoAutorizacao Result
        {
            get
            {
                // This throws when the call was cancelled or ended in error, so Result gives a
                // value only after a successful completion.
                RaiseExceptionIfNecessary();
                return (ConfirmacaoAutorizacao)results[0];
            }
        }
    }
}
