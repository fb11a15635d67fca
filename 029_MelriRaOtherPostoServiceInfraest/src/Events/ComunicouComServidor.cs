/*
 * Holds a fixed public message text saying that communication with the server succeeded.
 */
namespace MelriRa.Other.PostoService.Infraestrutura.Events
{
    public class ComunicouComServidor
    {
        public string Mensagem = "Comunicou com Servidor!";
    }
}
