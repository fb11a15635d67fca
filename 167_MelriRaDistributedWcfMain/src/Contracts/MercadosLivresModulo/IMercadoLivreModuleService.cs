/*
 * Declares the protected SOAP contract for the marketplace integration: it turns an Order into a
 * movement, keeps a token through save, get and delete operations, and fetches an invoice XML by
 * order id.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos;

namespace MelriRa.Distributed.Wcf.Main.Contracts.MercadosLivresModulo
{
    [ServiceContract]
    [Protected]
    public interface IMercadoLivreModuleService
    {
        /// <summary>
        /// The default of false for gerarNfe applies to C# callers compiled against this interface;
        /// the service metadata does not carry it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> GerarMovimentacao(Order order, PlanoContaDto planoConta, CentroCustoDto centroCusto, bool gerarNfe = false);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TokenDto> SalvarToken(TokenDto dto);

        /// <summary>
        /// ObterToken and ExcluirToken are synchronous and take no arguments, unlike the other
        /// operations.
        /// </summary>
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
