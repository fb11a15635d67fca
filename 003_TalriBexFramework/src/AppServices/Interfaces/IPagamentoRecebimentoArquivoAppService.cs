/*
 * Declares a load-and-export contract for PagamentoRecebimentoArquivoConversao relations: a
 * no-argument load, an overload that also takes existing pairs and a directory, and an export to a
 * named file.
 */
using System;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IPagamentoRecebimentoArquivoAppService
    {
        Task<IEnumerable<PagamentoRecebimentoArquivoConversao>> ObterRelacaoPagamentoRecebimento();
        /// <summary>
        /// Existing entries arrive as Tuple&lt;string, string&gt; pairs; System is imported only
        /// for Tuple.
        /// </summary>
        Task<IEnumerable<PagamentoRecebimentoArquivoConversao>> ObterRelacaoPagamentoRecebimento(IEnumerable<Tuple<string, string>> pagamentosRecebimentosExistentes, string diretorioArquivo);
        /// <summary>
        /// Unlike its sibling file services, which take a diretorio, this export takes a fileName.
        /// </summary>
        Task ExportarRelacaoPagamentoRecebimento(string fileName, IEnumerable<PagamentoRecebimentoArquivoConversao> relacoes);
    }
}
