/*
 * Serves product and stock data to JSON clients over WCF web HTTP. It offers a paged,
 * date-filtered product listing and a lookup of a single stock entry, each wrapped in ApiData.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [WebHttp]
    [ServiceContract]
    public interface IProdutoServicoApiService
    {
        /// <summary>
        /// All four path segments, including dataHora and the comImagens flag, arrive as strings.
        /// Turning them into numbers, a date or a boolean happens outside this contract.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/obter/{pagina}/{tamanho}/{dataHora}/{comImagens}")]
        Task<ApiData<IEnumerable<ProdutoServicoEmpresaMobileDto>>> obter(string pagina, string tamanho, string dataHora, string comImagens);

        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, RequestFormat = WebMessageFormat.Json, UriTemplate = "/obterestoque/{estoqueReferencia}")]
        Task<ApiData<EstoqueMobileDto>> obterEstoque(string estoqueReferencia);
    }
}
