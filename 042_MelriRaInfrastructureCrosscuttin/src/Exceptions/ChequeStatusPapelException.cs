/*
 * Raised when Elgin status query 2 answers 1, meaning no paper.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions
{
    public class ChequeStatusPapelException : ChequeBaseException
    {
        public ChequeStatusPapelException()
        {
            Mensagem = "Impressora de cheque sem papel!";
        }
    }
}
