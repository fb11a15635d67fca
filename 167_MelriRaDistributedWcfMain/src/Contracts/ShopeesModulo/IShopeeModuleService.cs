/*
 * Exposes Shopee-related operations over WCF. They turn an Order into a MovimentacaoDto with a
 * chosen PlanoContaDto and CentroCustoDto, read and replace categories, save, read and delete a
 * stored TokenDto, and fetch an NFe XML string for a pedidoId. Order comes from the ApiShopee
 * classes, so it crosses the service boundary as a serialized parameter, just like the DTOs.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.ShopeesModulo
{
    [ServiceContract]
    [Protected]
    public interface IShopeeModuleService
    {
        /// <summary>
        /// The false default for gerarNfe applies only to C# code that calls this interface
        /// directly; it is not part of the service contract itself.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarMovimentacao(Order order, PlanoContaDto planoConta, CentroCustoDto centroCusto, bool gerarNfe = false);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AtualizarCategorias(IEnumerable<CategoryDto> dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<CategoryDto>> ObterCategorias();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TokenDto> SalvarToken(TokenDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        TokenDto ObterToken();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void ExcluirToken();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<string> ObterXmlNfe(string pedidoId);
    }
}
