/*
 * Holds one message string that only this class or a subclass can change after construction.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class ErroCFeResponse
    {
        public string Mensagem { get; protected set; }

        public ErroCFeResponse(string mensagem)
        {
            Mensagem = mensagem;
        }
    }
}
