/*
 * Raised by BematechDefault when a native call returns 0, with a fixed message.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions
{
    public class ChequeErroComunicacaoException : ChequeBaseException
    {
        public ChequeErroComunicacaoException()
        {
            Mensagem = "Falha de comunicação com a impressora de cheque!";
        }
    }
}
