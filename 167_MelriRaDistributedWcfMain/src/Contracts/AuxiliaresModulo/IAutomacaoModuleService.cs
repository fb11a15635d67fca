/*
 * Declares a WCF contract of per-company, per-month checks and registrations for report and
 * fiscal-file generation. It also covers last-generation timestamps, removal of a month's
 * registration, a notification send, and checks for changes since a given time. Most operations
 * return plain bool, DateTime or void, so callers block until the service answers.
 */
namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
    using MelriRa.Application.Main.Dto.Exceptions;
    using MelriRa.Distributed.Wcf.Core.Attributes;
    using System;
    using System.ServiceModel;
    using ApplicationServiceError = Application.Main.Dto.Exceptions.ApplicationServiceError;

    [ServiceContract]
    [Protected]
    public interface IAutomacaoModuleService
    {
        #region Relatórios Gerenciais

        /// <summary>
        /// Pairs with RegistrarGeracaoRelatorios, which uses the same company reference, year and
        /// month key. A caller can test this before generating and register afterwards.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool JaGerouRelatoriosNoMes(string empresaReferencia, int ano, int mes);

        /// <summary>
        /// This is not one-way, so the call returns only after the service completes it, and any
        /// ApplicationServiceError fault reaches the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RegistrarGeracaoRelatorios(string empresaReferencia, int ano, int mes);

        #endregion Relatórios Gerenciais

        #region Arquivos Fiscais

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool JaGerouArquivosFiscaisNoMes(string empresaReferencia, int ano, int mes);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RegistrarGeracaoArquivosFiscais(string empresaReferencia, int ano, int mes);

        #endregion Arquivos Fiscais

        #region Notificação

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void EnviarNotificacao(NotificacaoMensagemDto notificacao);

        #endregion Notificação

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        DateTime ObterUltimaGeracaoRelatorios(string empresaReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        DateTime ObterUltimaGeracaoArquivosFiscais(string empresaReferencia);

        /// <summary>
        /// Takes the same company, year and month key as RegistrarGeracaoRelatorios.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RemoverGeracaoRelatoriosDoMes(string empresaReferencia, int ano, int mes);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RemoverGeracaoArquivosFiscaisDoMes(string empresaReferencia, int ano, int mes);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool HouveAlteracaoPrecoVendaDesde(DateTime data);

        /// <summary>
        /// The three HouveAlteracaoPara checks share one signature: a start DateTime and a price
        /// table id string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool HouveAlteracaoParaArquivoBalanca(DateTime desde, string idTabelaPreco);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool HouveAlteracaoParaArquivoTerminalConsulta(DateTime desde, string idTabelaPreco);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool HouveAlteracaoParaArquivoEtiquetas(DateTime desde, string idTabelaPreco);
    }
}
