/*
 * Exposes, as a WCF service, the calls that record and query monthly generation of reports and
 * fiscal files for a company reference, send a notification, and check whether prices or export
 * data changed since a date. Each operation forwards its arguments unchanged to
 * IAutomacaoAppService and returns its result. Only the three HouveAlteracaoPara methods also pass
 * on the caller identity. Neither field changes after construction, and because each request gets
 * its own instance, no state carries from one request to the next.
 */
using System;
using System.ServiceModel;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives every request its own instance, so Multiple concurrency lets requests overlap
    /// only across separate instances, never inside one.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ProtectedAttribute]
    [ApplicationErrorHandler]
    public class AutomacaoModuleService : IAutomacaoModuleService
    {
        private readonly IAutomacaoAppService _appService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public AutomacaoModuleService(IAutomacaoAppService appService, IUsuarioIdentity usuarioIdentity)
        {
            _appService = appService;
            _usuarioIdentity = usuarioIdentity;
        }

        /// <summary>
        /// Query, register and remove for a month all take the same key of company reference, year
        /// and month; this class does no range check on ano or mes.
        /// </summary>
        public bool JaGerouRelatoriosNoMes(string empresaReferencia, int ano, int mes)
        {
            return _appService.JaGerouRelatoriosNoMes(empresaReferencia, ano, mes);
        }

        public void RegistrarGeracaoRelatorios(string empresaReferencia, int ano, int mes)
        {
            _appService.RegistrarGeracaoRelatorios(empresaReferencia, ano, mes);
        }

        public bool JaGerouArquivosFiscaisNoMes(string empresaReferencia, int ano, int mes)
        {
            return _appService.JaGerouArquivosFiscaisNoMes(empresaReferencia, ano, mes);
        }

        public void RegistrarGeracaoArquivosFiscais(string empresaReferencia, int ano, int mes)
        {
            _appService.RegistrarGeracaoArquivosFiscais(empresaReferencia, ano, mes);
        }

        public void EnviarNotificacao(NotificacaoMensagemDto notificacao)
        {
            _appService.EnviarNotificacao(notificacao);
        }

        /// <summary>
        /// Returns a non-nullable DateTime, so the value for a company with no generation yet is
        /// decided by the app service.
        /// </summary>
        public DateTime ObterUltimaGeracaoRelatorios(string empresaReferencia)
        {
            return _appService.ObterUltimaGeracaoRelatorios(empresaReferencia);
        }

        public DateTime ObterUltimaGeracaoArquivosFiscais(string empresaReferencia)
        {
            return _appService.ObterUltimaGeracaoArquivosFiscais(empresaReferencia);
        }

        public void RemoverGeracaoRelatoriosDoMes(string empresaReferencia, int ano, int mes)
        {
            _appService.RemoverGeracaoRelatoriosDoMes(empresaReferencia, ano, mes);
        }

        public void RemoverGeracaoArquivosFiscaisDoMes(string empresaReferencia, int ano, int mes)
        {
            _appService.RemoverGeracaoArquivosFiscaisDoMes(empresaReferencia, ano, mes);
        }

        /// <summary>
        /// Unlike the three methods below, this check passes neither an identity nor a price table
        /// id.
        /// </summary>
        public bool HouveAlteracaoPrecoVendaDesde(DateTime data)
        {
            return _appService.HouveAlteracaoPrecoVendaDesde(data);
        }

        /// <summary>
        /// The identity comes from the injected field, not from the request arguments, and is
        /// appended as the last argument.
        /// </summary>
        public bool HouveAlteracaoParaArquivoBalanca(DateTime desde, string idTabelaPreco)
        {
            return _appService.HouveAlteracaoParaArquivoBalanca(desde, idTabelaPreco, _usuarioIdentity);
        }

        public bool HouveAlteracaoParaArquivoTerminalConsulta(DateTime desde, string idTabelaPreco)
        {
            return _appService.HouveAlteracaoParaArquivoTerminalConsulta(desde, idTabelaPreco, _usuarioIdentity);
        }

        public bool HouveAlteracaoParaArquivoEtiquetas(DateTime desde, string idTabelaPreco)
        {
            return _appService.HouveAlteracaoParaArquivoEtiquetas(desde, idTabelaPreco, _usuarioIdentity);
        }
    }
}
