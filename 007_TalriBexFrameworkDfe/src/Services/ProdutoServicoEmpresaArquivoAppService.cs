/*
 * Wraps the product-and-service file service so callers deal with RelacaoProdutoServicoConversao
 * items instead of the service's models. Reads call the service first and then convert the models
 * with ProdutoEServicoEmpresaProjection. Export runs the other way: it converts the items back to
 * models and then hands them to the service. The only state is the injected service, so the
 * methods can be called in any order.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.FrameworkDfe.Projections.ProdutosEServicosEmpresa;
using TalriBex.ServiceDfe.Services.Interfaces;

namespace TalriBex.FrameworkDfe.Services
{
    public class ProdutoServicoEmpresaArquivoAppService : IProdutoServicoEmpresaArquivoAppService
    {
        private readonly IProdutoServicoArquivoService _produtoServicoArquivoService;

        public ProdutoServicoEmpresaArquivoAppService(IProdutoServicoArquivoService produtoServicoArquivoService)
        {
            _produtoServicoArquivoService = produtoServicoArquivoService;
        }
        
        /// <summary>
        /// The service's number is passed through unchanged, because a plain value needs no
        /// projection.
        /// </summary>
        public async Task<long> ObterUltimoCodigoInterno() =>
            await _produtoServicoArquivoService.ObterUltimoCodigoInterno();

        public async Task<IEnumerable<RelacaoProdutoServicoConversao>> ObterRelacaoProdutoServico()
        {
            var relacaoProdutoServico = await _produtoServicoArquivoService.ObterRelacaoProdutoServico();
            return ProdutoEServicoEmpresaProjection.ProjectRelacaoProdutoServicoListModelAsConversao(relacaoProdutoServico);
        }

        /// <summary>
        /// Unlike the other members this one is synchronous, and it returns the service's decimal
        /// for the supplier code unchanged.
        /// </summary>
        public decimal ObterPrecoCustoProdutoServico(string codigoFornecedor) =>
            _produtoServicoArquivoService.ObterPrecoCustoProdutoServico(codigoFornecedor);


        /// <summary>
        /// Reads the relation from the file at diretorioArquivo. The projection receives
        /// codigosExistentes along with the models, and this method only forwards that list.
        /// </summary>
        public async Task<IEnumerable<RelacaoProdutoServicoConversao>> ObterRelacaoProdutoServico(
            IEnumerable<string> codigosExistentes, string diretorioArquivo)
        {
            var relacaoProdutoServico =
                await _produtoServicoArquivoService.ObterRelacaoProdutoServico(diretorioArquivo);
            return ProdutoEServicoEmpresaProjection.ProjectRelacaoProdutoServicoListModelAsConversao(
                relacaoProdutoServico, codigosExistentes);
        }

        public async Task ExportarRelacaoProdutoServico(string diretorio,
            IEnumerable<RelacaoProdutoServicoConversao> relacoes) =>
            await _produtoServicoArquivoService.ExportarRelacaoProdutoServico(diretorio,
                ProdutoEServicoEmpresaProjection.ProjectRelacaoProdutoServicoListConversaoAsModel(relacoes));
    }
}
