/*
 * The internal constructor stores the call's results array, and the base class holds the error,
 * cancellation flag and user state. Result exposes the first element as an Autorizacao.
 */
using System;
using System.ComponentModel;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
    /// <summary>
    /// Outcome of an asynchronous executarSolicitacao call, handed to executarSolicitacaoCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public class executarSolicitacaoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal executarSolicitacaoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public Autorizacao Result
        {
            get
            {
                // A failed or cancelled call throws here before the cast of the first result is
                // attempted.
                RaiseExceptionIfNecessary();
                return (Autorizacao)results[0];
            }
        }
    }
}
