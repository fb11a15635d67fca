/*
 * Declares the shared base for mobile reads that IForcaVendasAppService inherits. The paged
 * members are async and take page and size as strings, while ObterMunicipios, ObterProdutoEmpresa
 * and ObterDepartamentos are synchronous.
 */
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Core.Contracts.MobileDevices
{
    public interface IMobileAppService
    {
        Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho);

        /// <summary>
        /// Takes a version string ahead of the paging values.
        /// </summary>
        Task<ResultadoDto> ObterClientes(string versao, string pagina, string tamanho);

        ResultadoDto ObterMunicipios();

        Task<ResultadoDto> ObterTabelasPreco(string pagina, string tamanho);

        Task<ResultadoDto> ObterSubGrupos(string pagina, string tamanho);

        /// <summary>
        /// Both keys are reference strings, and the call is synchronous.
        /// </summary>
        ResultadoDto ObterProdutoEmpresa(string produtoEmpresaReferencia, string empresaReferencia);

        Task<ResultadoDto> ObterVendedores(string pagina, string tamanho);

        int ObterCodigoRelease();

        ResultadoDto ObterDepartamentos();
    }
}
