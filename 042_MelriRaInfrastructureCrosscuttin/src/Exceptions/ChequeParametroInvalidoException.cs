/*
 * Raised by BematechDefault for native code -2, with a fixed message.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions
{
    public class ChequeParametroInvalidoException : ChequeBaseException
    {
        public ChequeParametroInvalidoException()
        {
            Mensagem = "Parâmetro inválido para o comando!";
        }
    }
}
