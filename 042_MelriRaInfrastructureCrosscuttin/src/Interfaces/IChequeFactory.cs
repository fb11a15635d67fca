/*
 * Same members as ICheque, exposed by ChequeFactory<T>, which forwards each one to its brand's
 * driver.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces
{
    public interface IChequeFactory
    {
        string Porta { get; }
        void IniciarComunicacao();
        void TerminarComunicacao();
        void ImprimirCheque(IChequeDocumento cheque);
        void TratarRetornoDoComando(int codigoRetorno);
        void ConfigurarPorta(string porta);
        void CarregarBancos(IList<IChequeBanco> bancos);
    }
}
