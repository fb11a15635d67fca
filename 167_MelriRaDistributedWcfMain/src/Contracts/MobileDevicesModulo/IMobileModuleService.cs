/*
 * Declares the base REST contract shared by the mobile apps. It offers paged listings of users,
 * price tables, customers, subgroups and sellers, plus municipalities, departments, a single
 * company product and the release code. IForcaVendasModuleService inherits it, so these routes are
 * part of that endpoint too, and new templates here must not clash with the ones declared there.
 * All routes are JSON GETs with string path parameters.
 */
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MobileDevicesModulo
{
    [ServiceContract]
    [WebHttp]
    public interface IMobileModuleService
    {
        /// <summary>
        /// Paged routes take pagina and tamanho as path text, for example /ObterTabelasPreco/3/20;
        /// the contract itself does no numeric conversion.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterUsuarios/{pagina}/{tamanho}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterTabelasPreco/{pagina}/{tamanho}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterTabelasPreco(string pagina, string tamanho);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterClientes/{pagina}/{tamanho}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterClientes(string pagina, string tamanho);

        /// <summary>
        /// ObterMunicipios and ObterDepartamentos take no paging and return synchronously, as do
        /// ObterProdutoEmpresa and ObterCodigoRelease.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterMunicipios/",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ResultadoDto ObterMunicipios();

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterSubGrupos/{pagina}/{tamanho}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterSubGrupos(string pagina, string tamanho);

        /// <summary>
        /// Identifies one product by its product-company reference and its company reference, both
        /// taken from the path in that order.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterProdutoEmpresa/{produtoEmpresaReferencia}/{empresaReferencia}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ResultadoDto ObterProdutoEmpresa(string produtoEmpresaReferencia, string empresaReferencia);

        [OperationContract]
        [WebInvoke(Method = "GET", UriTemplate = "/ObterVendedores/{pagina}/{tamanho}",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        Task<ResultadoDto> ObterVendedores(string pagina, string tamanho);

        /// <summary>
        /// Returns a bare int rather than a ResultadoDto, so the JSON response is just the number.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterCodigoRelease/",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        int ObterCodigoRelease();

        [OperationContract]
        [WebInvoke(Method = "GET",
                   UriTemplate = "/ObterDepartamentos",
                   ResponseFormat = WebMessageFormat.Json,
                   RequestFormat = WebMessageFormat.Json)]
        ResultadoDto ObterDepartamentos();
    }
}
