/*
 * Raised for native code -3 in BematechDefault, with a fixed message.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions
{
    public class ChequeBancoNaoLocalizadoException : ChequeBaseException
    {
        public ChequeBancoNaoLocalizadoException()
        {
            Mensagem = "Banco não localizado";
        }
    }
}
