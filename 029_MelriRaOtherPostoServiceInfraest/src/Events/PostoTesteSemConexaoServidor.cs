/*
 * Holds a fixed public message text saying that there is no connection with the server.
 */
namespace MelriRa.Other.PostoService.Infraestrutura.Events
{
    public class PostoTesteSemConexaoServidor
    {
        public string Mensagem = "Sem conexão com o servidor!";
    }
}
