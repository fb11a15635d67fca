/*
 * Declares the WCF contract for reading and saving general configuration and for fetching one
 * email configuration per kind of document or event. Every email getter returns the same
 * ConfiguracaoEmailDto type, so callers choose the kind by operation, not by parameter. Only the
 * boleto-for-invoice variant takes an input, a MovimentacaoDto.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IConfiguracaoModuleService
    {
        /// <summary>
        /// This is void but request/reply, so the caller waits for the save to complete and
        /// receives any ApplicationServiceError as a typed fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void Salvar(ConfiguracaoDto configuracao);

        /// <summary>
        /// Operation names must stay unique within this interface, because WCF rejects a contract
        /// with two operations of the same name unless an explicit Name sets them apart.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ConfiguracaoDto Obter();

        /// <summary>
        /// Takes a digit count and returns an int count of codes for it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        int ContarCodigosInvalidosParaBalanca(int quantidadeDigitos);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        ConfiguracaoEmailDto ObterConfiguracaoEmail();

        /// <summary>
        /// Task-based getters like this one look the same on the wire as synchronous ones such as
        /// ObterConfiguracaoEmail, so the choice only changes how the service implementation runs.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailReciboAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailComprovanteEntregaAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailBoletoAsync();


        /// <summary>
        /// This is the only email getter with a parameter: the MovimentacaoDto is sent along with
        /// the request.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailBoletoParaFaturaAsync(MovimentacaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailDavAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailDavOsAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailOrcamentoAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfeAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCceAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfeCanceladaAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailPedidoCompraAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCotacaoAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCobrancaInadimplenteAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCobrancaAdimplenteAsync();

        /// <summary>
        /// Returns an int, not a ConfiguracaoEmailDto, even though it sits among the email getters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        int ObterInformacaoCodigoBarras();

        /// <summary>
        /// Each added getter needs its own distinct operation name and an implementation in every
        /// class that implements this interface.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailSatAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailSatCanceladoAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCteAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailCteCanceladoAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailMdfeAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfseAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ConfiguracaoEmailDto> ObterConfiguracaoEmailNfseCanceladaAsync();
    }
}
