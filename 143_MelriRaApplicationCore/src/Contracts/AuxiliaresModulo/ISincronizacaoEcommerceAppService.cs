/*
 * Contract for company-scoped e-commerce synchronization settings. It inherits company-level
 * create, update, active and inactive search, and reference lookup contracts for
 * SincronizacaoEcommerceDto. It adds members to run a synchronization by reference and to read
 * product images, prices and the products to be synchronized.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface ISincronizacaoEcommerceAppService : ICrudEmpresaAppService<SincronizacaoEcommerceDto>,
        IAdicionarEmpresaAppService<SincronizacaoEcommerceDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<SincronizacaoEcommerceDto>,
        IReferenciaEmpresaAppService<SincronizacaoEcommerceDto>,
        IReferenciaAtualizarEmpresaAppService<SincronizacaoEcommerceDto>
    {
        Task Executar(string sincronizacaoEcommerceReferencia, string idEmpresa);
        Task<IEnumerable<ImagemEcommerceDto>> ObterImagens(string produtoEmpresaReferencia);
        Task<IEnumerable<ImagemEcommerceDto>> ObterImagensGrade(string produtoEmpresaReferencia, string gradeColunaReferencia);
        /// <summary>
        /// Takes many product references and one price table reference, and returns one decimal for
        /// each string key.
        /// </summary>
        Task<Dictionary<string, decimal>> ObterPrecos(IEnumerable<string> produtosEmpresaReferencia, string tabelaPrecoReferencia);
        Task<ResultadoPesquisaDto> PesquisarProdutosSincronizacaoEcommerce(FiltroSincronizacaoEcommerceDto filtro, string idEmpresa);
    }
}
