/*
 * Rejection exception that only stores the given text in Mensagem, which becomes its Message.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Exceptions
{
    public class NFeRejeicaoException: NFeBaseException
    {
        public NFeRejeicaoException(string mensagem)
        {
            Mensagem = mensagem;
        }
    }
}
