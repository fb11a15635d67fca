/*
 * Pairs a code string with a message string. Both have protected setters, so outside code can only
 * read them.
 */
namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class FalhaCFeResponse
    {
        public string Codigo { get; protected set; }
        public string Mensagem { get; protected set; }

        public FalhaCFeResponse(string codigo, string mensagem)
        {
            Codigo = codigo;
            Mensagem = mensagem;
        }
    }
}
