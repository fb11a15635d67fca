/*
 * Exception whose message is just the given nozzle number, with no other text.
 */
namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Exceptions
{
    public class ConcentradorPrecoNaoConfiguradoException : ConcentradorBaseException
    {
        public ConcentradorPrecoNaoConfiguradoException(int bico)
        {
            Mensagem = $"{bico}";
        }
    }
}
