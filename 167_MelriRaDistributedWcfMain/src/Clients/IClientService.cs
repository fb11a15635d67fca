/*
 * Runs caller delegates against a contract type, with or without a result, and offers a restart
 * that returns text.
 */
using System;

namespace MelriRa.Distributed.Wcf.Main.Clients
{
    public interface IClientService
    {
        void Canal<TContract>(Action<TContract> action);

        TResult Canal<TContract, TResult>(Func<TContract, TResult> func);

        string Reiniciar();
    }
}
