/*
 * Success flag plus an error message reported by a file generation run.
 */
namespace Otus.Infraestrutura.Models
{
    public class ResultadoGeracaoArquivosEtiquetas
    {
        public bool Sucesso { get; set; }
        public string MensagemErro { get; set; }
    }
}
