/*
 * Converts between the product-supplier relation file service's models and
 * ItemRelacaoProdutoFornecedorArquivoConversao items, using RelacaoProdutoFornecedorProjection in
 * both directions. Reads take either the service's default source or a given file path. Export
 * projects the items back to models before the service writes them. Only the injected service is
 * held, so the calls are independent of one another.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.RelacoesProdutosFornecedores;
using TalriBex.FrameworkDfe.Projections.RelacoesProdutoFornecedor;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class RelacaoProdutoFornecedorArquivoAppService : IRelacaoProdutoFornecedorArquivoAppService
    {
        private readonly IRelacaoProdutoFornecedorArquivoService _relacaoProdutoFornecedorArquivoService;

        public RelacaoProdutoFornecedorArquivoAppService(
            IRelacaoProdutoFornecedorArquivoService relacaoProdutoFornecedorArquivoService)
        {
            _relacaoProdutoFornecedorArquivoService = relacaoProdutoFornecedorArquivoService;
        }

        public async Task<IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao>>
            ObterRelacaoProdutoFornecedor()
        {
            var relacaoProdutoFornecedor =
                await _relacaoProdutoFornecedorArquivoService.ObterRelacaoProdutoFornecedor();
            return RelacaoProdutoFornecedorProjection.ProjectRelacaoProdutoFornecedorListModelAsConversao(
                relacaoProdutoFornecedor);
        }

        
        /// <summary>
        /// Reads from diretorioArquivo and converts with
        /// ProjectRelacaoProdutoServicoListModelAsConversao, which also receives codigosExistentes.
        /// This is a different projection from the one the parameterless overload uses.
        /// </summary>
        public async Task<IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao>>
            ObterRelacaoProdutoFornecedor(IEnumerable<string> codigosExistentes, string diretorioArquivo)
        {
            var relacoesProdutoFornecedor =
                await _relacaoProdutoFornecedorArquivoService.ObterRelacaoProdutoFornecedor(diretorioArquivo);
            return RelacaoProdutoFornecedorProjection.ProjectRelacaoProdutoServicoListModelAsConversao(
                    relacoesProdutoFornecedor, codigosExistentes);
        }

        /// <summary>
        /// Uses the same conversion-to-model projection that RelacaoProdutoFornecedorAppService
        /// applies to its injected relation list.
        /// </summary>
        public async Task ExportarRelacaoProdutoFornecedor(string diretorio,
            IEnumerable<ItemRelacaoProdutoFornecedorArquivoConversao> relacoes) =>
            await _relacaoProdutoFornecedorArquivoService.ExportarRelacaoProdutoFornecedor(
                diretorio,
                RelacaoProdutoFornecedorProjection.ProjectRelacaoProdutoFornecedorListConversaoAsModel(
                    relacoes));
    }
}
