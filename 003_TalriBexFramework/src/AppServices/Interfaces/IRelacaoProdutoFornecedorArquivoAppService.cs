/*
 * Declares load-and-export work for ItemRelacaoProdutoFornecedorArquivoConversao relations, which
 * are a file-specific model separate from ItemRelacaoProdutoFornecedorConversao.
 */
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IRelacaoProdutoFornecedorArquivoAppService
    {
        Task<IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao>> ObterRelacaoProdutoFornecedor();
        /// <summary>
        /// This overload narrows the load with string codigosExistentes and a diretorioArquivo
        /// path.
        /// </summary>
        Task<IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao>> ObterRelacaoProdutoFornecedor(IEnumerable<string> codigosExistentes, string diretorioArquivo);
        /// <summary>
        /// The export writes the given relations to a diretorio.
        /// </summary>
        Task ExportarRelacaoProdutoFornecedor(string diretorio, IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> relacoes);
    }
}
