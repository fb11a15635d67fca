/*
 * Holds a fixed message saying that no tank, pump or nozzle records were found.
 */
namespace MelriRa.Other.PostoService.Infraestrutura.Events
{
    public class SemCadastroTanquesBombasBicos
    {
        public string Mensagem = "Não foram localizados os cadastros de Tanques, Bombas e Bicos";
    }
}
