/*
 * Holds a fixed public message text saying that there is no communication with the server.
 */
namespace MelriRa.Other.PostoService.Infraestrutura.Events
{
    public class SemComunicacaoComServidor
    {
        public string Mensagem = "Sem comunicação com Servidor!";
    }
}
