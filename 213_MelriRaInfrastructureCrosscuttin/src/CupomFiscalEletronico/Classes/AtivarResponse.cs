/*
 * Holds one message string that is taken from the constructor and exposed through a read-only
 * property.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class AtivarResponse
    {
        public AtivarResponse(string mensagem)
        {
            Mensagem = mensagem;
        }

        public string Mensagem { get; }
    }
}
