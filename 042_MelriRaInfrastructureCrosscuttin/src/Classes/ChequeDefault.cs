/*
 * Base class for the brand drivers. Every ICheque member is virtual and throws
 * NotImplementedException, so a subclass works only for the members it overrides. Porta has an
 * internal setter, so drivers in this assembly can set it while outside callers can only read it.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes
{
    public class ChequeDefault : ICheque
    {
        public string Porta { get; internal set; }

        public virtual void ConfigurarPorta(string porta)
        {
            throw new System.NotImplementedException();
        }

        public virtual void IniciarComunicacao()
        {
            throw new System.NotImplementedException();
        }

        public virtual void TerminarComunicacao()
        {
            throw new System.NotImplementedException();
        }

        public virtual void ImprimirCheque(IChequeDocumento cheque)
        {
            throw new System.NotImplementedException();
        }

        public virtual void TratarRetornoDoComando(int codigoRetorno)
        {
            throw new System.NotImplementedException();
        }

        public virtual void CarregarBancos(IList<IChequeBanco> bancos)
        {
            throw new System.NotImplementedException();
        }
    }
}
