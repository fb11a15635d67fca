/*
 * Contract for reading product and supplier relations from a file, either from a default source or
 * a given directory, and for exporting a list of them to a directory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.RelacaoProdutosFornecedores;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IRelacaoProdutoFornecedorArquivoService
    {
        Task<IEnumerable<ItemRelacaoProdutoFornecedorArquivo>> ObterRelacaoProdutoFornecedor();

        Task<IEnumerable<ItemRelacaoProdutoFornecedorArquivo>> ObterRelacaoProdutoFornecedor(
            string diretorioArquivo);

        Task ExportarRelacaoProdutoFornecedor(string diretorio,
            IEnumerable<ItemRelacaoProdutoFornecedorArquivo> relacoes);
    }
}
