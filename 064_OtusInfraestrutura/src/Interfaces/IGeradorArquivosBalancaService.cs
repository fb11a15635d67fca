/*
 * Asynchronously generates scale files from a GeradorArquivoBalancaDto into a directory and
 * returns a ResultadoGeracaoArquivosBalanca.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IGeradorArquivosBalancaService
    {
        Task<ResultadoGeracaoArquivosBalanca> GerarAsync(GeradorArquivoBalancaDto dto, string diretorio);
    }
}
