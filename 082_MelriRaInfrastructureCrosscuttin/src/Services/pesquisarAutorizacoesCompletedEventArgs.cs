/*
 * The call's results array is kept beside the error, cancellation flag and user state of the base
 * class. Result yields its first element, cast to RetornoPesquisa.
 */
using System;
using System.ComponentModel;
using MelriRa.Infrastructure.Crosscutting.Farmacia.FarmaciaPopular;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Services
{
    /// <summary>
    /// Outcome of an asynchronous pesquisarAutorizacoes call, handed to pesquisarAutorizacoesCompletedEventHandler.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    public class pesquisarAutorizacoesCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] results;

        internal pesquisarAutorizacoesCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public RetornoPesquisa Result
        {
            get
            {
                // This throws for a cancelled call or one that ended in error, so the search
                // result is read only after a successful completion.
                RaiseExceptionIfNecessary();
                return (RetornoPesquisa)results[0];
            }
        }
    }
}
