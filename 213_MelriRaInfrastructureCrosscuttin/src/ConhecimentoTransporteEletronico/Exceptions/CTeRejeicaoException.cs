/*
 * Rejection exception that puts its text into Mensagem, which the base class returns as Message.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Exceptions
{
    public class CTeRejeicaoException : CTeBaseException
    {
        public CTeRejeicaoException(string mensagem)
        {
            Mensagem = mensagem;
        }
    }
}
