/*
 * Asynchronously generates terminal-consultation files from a GeradorArquivoTerminalConsultaDto
 * into a directory and returns ResultadoGeracaoArquivosTerminalConsulta.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IGeradorArquivosTerminalConsultaService
    {
        Task<ResultadoGeracaoArquivosTerminalConsulta> GerarAsync(GeradorArquivoTerminalConsultaDto dto, string diretorio);
    }
}
