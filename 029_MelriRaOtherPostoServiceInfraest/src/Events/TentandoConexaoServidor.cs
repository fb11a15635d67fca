/*
 * Holds a fixed message saying that communication with the server is still being awaited.
 */
namespace MelriRa.Other.PostoService.Infraestrutura.Events
{
    public class TentandoConexaoServidor
    {
        public string Mensagem = "Aguardando comunicação com Servidor...";
    }
}
