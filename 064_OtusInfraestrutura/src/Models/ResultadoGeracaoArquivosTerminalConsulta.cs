/*
 * Holds a success flag and an error message for a generation outcome.
 */
namespace Otus.Infraestrutura.Models
{
    public class ResultadoGeracaoArquivosTerminalConsulta
    {
        public bool Sucesso { get; set; }
        public string MensagemErro { get; set; }
    }
}
