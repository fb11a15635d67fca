/*
 * Declares CFOP relation file work: load with or without a set of cfops and a directory, then
 * export RelacaoCfopConversao items.
 */
using TalriBex.Framework.Models.Movimentacoes;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IRelacaoCfopArquivoAppService
    {
        /// <summary>
        /// Here the existing keys are ints, whereas the sibling file services take strings or
        /// string pairs.
        /// </summary>
        Task<IEnumerable<RelacaoCfopConversao>> ObterRelacaoArquivoCfop(IEnumerable<int> cfops, string diretorioArquivo);
        Task<IEnumerable<RelacaoCfopConversao>> ObterRelacaoArquivoCfop();
        Task ExportarRelacaoCfop(string diretorio, IEnumerable<RelacaoCfopConversao> relacoes);
    }
}
