/*
 * Contract each brand driver implements. Porta is read-only to callers and changes through
 * ConfigurarPorta or, for Bematech, IniciarComunicacao.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces
{
    public interface ICheque
    {
        string Porta { get; }
        void ConfigurarPorta(string porta);
        void IniciarComunicacao();
        void TerminarComunicacao();
        void ImprimirCheque(IChequeDocumento cheque);
        void TratarRetornoDoComando(int codigoRetorno);
        void CarregarBancos(IList<IChequeBanco> bancos);
    }
}
