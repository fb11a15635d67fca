/*
 * Declares load-and-export work for RelacaoProdutoServicoConversao relations, along with a lookup
 * of the last internal code and a cost price lookup.
 */
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TalriBex.Framework.AppServices.Interfaces
{
    public interface IProdutoServicoEmpresaArquivoAppService
    {
        /// <summary>
        /// Returns a long, not an int, wrapped in a task.
        /// </summary>
        Task<long> ObterUltimoCodigoInterno();
        /// <summary>
        /// This is the only synchronous member here; it returns a decimal directly for a
        /// codigoFornecedor string.
        /// </summary>
        decimal ObterPrecoCustoProdutoServico(string codigoFornecedor);
        Task<IEnumerable<RelacaoProdutoServicoConversao>> ObterRelacaoProdutoServico();
        /// <summary>
        /// This overload takes existing codes as plain strings plus a diretorioArquivo.
        /// </summary>
        Task<IEnumerable<RelacaoProdutoServicoConversao>> ObterRelacaoProdutoServico(IEnumerable<string> codigosExistentes, string diretorioArquivo);
        Task ExportarRelacaoProdutoServico(string diretorio, IEnumerable<RelacaoProdutoServicoConversao> relacoes);
    }
}
