/*
 * Holds a fixed message saying that the server and concentrator address or name are not defined.
 */
namespace MelriRa.Other.PostoService.Infraestrutura.Events
{
    public class PostoNaoConfigurado
    {
        public string Mensagem = "Ip ou nome do servidor e concentrador não foram definidos. Acesse as [F6] Configurações";
    }
}
