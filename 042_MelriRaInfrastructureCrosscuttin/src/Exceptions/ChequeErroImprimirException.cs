/*
 * Raised by ElginDefault when a native call returns 0, with a fixed message.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions
{
    public class ChequeErroImprimirException : ChequeBaseException
    {
        public ChequeErroImprimirException()
        {
            Mensagem = "Erro ao imprimir o cheque. Verifique!";
        }
    }
}
