/*
 * Contract for the product and service relation file. It reads the file from a default or given
 * directory, exports it, reports the last internal code used and gives a cost price by supplier
 * code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.ServiceDfe.Objects.Movimentacaoes;
using TalriBex.ServiceDfe.Objects.ProdutosEServicos;

namespace TalriBex.ServiceDfe.Services.Interfaces
{
    public interface IProdutoServicoArquivoService
    {
        Task<long> ObterUltimoCodigoInterno();

        Task<List<RelacaoProdutoServicoArquivo>> ObterRelacaoProdutoServico();

        /// <summary>
        /// This is the only synchronous member, and it looks up the cost price by supplier code.
        /// </summary>
        decimal ObterPrecoCustoProdutoServico(string codigoFornecedor);
        Task<IEnumerable<RelacaoProdutoServicoArquivo>> ObterRelacaoProdutoServico(string diretorioArquivo);
        Task ExportarRelacaoProdutoServico(string diretorio,
            IEnumerable<RelacaoProdutoServicoArquivo> relacoes);

    }
}
