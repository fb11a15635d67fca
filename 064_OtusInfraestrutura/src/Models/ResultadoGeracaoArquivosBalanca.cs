/*
 * Holds a success flag and an error message for a generation step.
 */
namespace Otus.Infraestrutura.Models
{
    public class ResultadoGeracaoArquivosBalanca
    {
        public bool Sucesso { get; set; }
        public string MensagemErro { get; set; }
    }
}
