/*
 * Raised when Elgin status query 0 does not answer 1, before any field is sent.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Exceptions
{
    public class ChequeStatusLigadoOperacionalException : ChequeBaseException
    {
        public ChequeStatusLigadoOperacionalException()
        {
            Mensagem = "Impressora de cheque imprimindo ou não operacional!";
        }
    }
}
