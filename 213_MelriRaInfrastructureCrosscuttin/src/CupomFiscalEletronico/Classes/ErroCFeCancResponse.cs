/*
 * Holds one error message with a protected setter, so outside code can only read it.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class ErroCFeCancResponse
    {
        public string Mensagem { get; protected set; }

        public ErroCFeCancResponse(string mensagem)
        {
            Mensagem = mensagem;
        }
    }
}
