/*
 * Declares the WCF service contract for boleto, bank and credit operations built on the ApiDePagar
 * classes, and for charge operations using the Shipay classes. Several operations return those
 * response classes directly, so any change to them changes this contract's wire shape.
 * ConfiguracaoValida is the only synchronous operation, and every operation lists
 * ApplicationServiceError as its fault. The regions only group operations for reading and do not
 * affect the contract.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    using global::MelriRa.Distributed.Wcf.Core.Attributes;
    using Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
    using Application.Main.Dto.Financeiros.PagamentosRecebimentos;
    using Application.Main.Dto.Exceptions;
    using Application.Main.Dto.Financeiros.Boleto;
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
    using Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
    using global::MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;
    using global::MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay.Moip;

    [ServiceContract]
    [ProtectedAttribute]
    public interface IDePagarModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool ConfiguracaoValida();
        /// <summary>
        /// This takes a sequence of RecebimentoDto but returns a single ArquivoBoletoDto, so
        /// several receivables map to one result object.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ArquivoBoletoDto> CriarBoleto(IEnumerable<RecebimentoDto> boletos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<BoletoDto>> BaixarBoletos(IEnumerable<BoletoDto> boletos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ContasDto>> ObterBancos();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BancosHomologadosResponse> ObterBancosHomologados();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CreditosResponse> ObterCreditosDePagar();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<BoletoResponse> ObterBoleto(string idBoleto);
        /// <summary>
        /// This takes no input and returns BoletoDto items, the same shape BaixarBoletos returns,
        /// so both results can go through the same handling code.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<BoletoDto>> SincronizarBoletos();

        #region Shipay

        #region Geral
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CarteirasShipayResponse> ObterCarteirasShipay();

        #endregion

        #region Cobrança
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CobrancaShipayResponse> CriarCobrancaShipay(CreateCobrancaShipay cobranca);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CobrancaShipayResponse> ConsultarCobrancaShipay(string idCobranca);

        /// <summary>
        /// If the implementation waits for up to timeoutSegundos, the client binding's send timeout
        /// has to be longer. Otherwise the client gives up before the reply arrives.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CobrancaShipayResponse> AguardarCobrancaShipay(string idCobranca, int timeoutSegundos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CobrancaShipayResponse> CancelarCobrancaShipay(string idCobranca);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<CobrancaShipayResponse> EstornarCobrancaShipay(string idCobranca);
        #endregion

        #endregion
    }
}
