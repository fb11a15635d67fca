/*
 * Carries a message about a concentrator communication failure, set by the constructor and still
 * writable afterwards.
 */
namespace MelriRa.Other.PostoService.Infraestrutura.Events
{
    public class FalhaDeComunicacaoComConcentrador
    {

        public FalhaDeComunicacaoComConcentrador(string mensagem)
        {
            Mensagem = mensagem;
        }
        public string Mensagem { get; set; }
    }
}
