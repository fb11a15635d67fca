/*
 * Raised when the Bematech ini is missing; the message includes the full path that was checked.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions
{
    public class ChequeArquivoNaoExisteException : ChequeBaseException
    {
        public ChequeArquivoNaoExisteException(string arquivo)
        {
            Mensagem = "Arquivo não existe! (" + arquivo + ")";
        }
    }
}
