/*
 * Asynchronously generates label files from a GeradorArquivoEtiquetasDto under a root directory
 * and returns a ResultadoGeracaoArquivosEtiquetas.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IGeradorArquivosEtiquetasService
    {
        Task<ResultadoGeracaoArquivosEtiquetas> GerarAsync(GeradorArquivoEtiquetasDto dto, string diretorioRaiz);
    }
}
