/*
 * Contract for reading CFOP relations from a file, from a default source or a given directory, and
 * for exporting a list of them to a directory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IRelacaoCfopArquivoService
    {
        Task<IEnumerable<RelacaoCfop>> ObterRelacaoArquivoCfop(string diretorioArquivo);
        Task<IEnumerable<RelacaoCfop>> ObterRelacaoCfop();
        Task ExportarRelacaoCfop(string diretorio, IEnumerable<RelacaoCfop> relacoes);
    }
}
