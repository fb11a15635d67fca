/*
 * Serves CT-e report queries over WCF. Each synchronous
 * IConhecimentoTransporteEletronicoRelatorioAppService call runs inside Task.Factory.StartNew, and
 * the method returns that task, so the operations look asynchronous to WCF. Every call adds the
 * caller's IUsuarioIdentity as the final argument, and all other parameters pass through
 * unchanged. The two injected dependencies are set in the constructor and only read afterwards.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class ConhecimentoTransporteEletronicoRelatorioModuleService : IConhecimentoTransporteEletronicoRelatorioModuleService
    {
        private readonly IUsuarioIdentity _usuarioIdentity;
        private readonly IConhecimentoTransporteEletronicoRelatorioAppService _conhecimentoTransporteEletronicoRelatorioAppService;

        public ConhecimentoTransporteEletronicoRelatorioModuleService(IUsuarioIdentity usuarioIdentity, IConhecimentoTransporteEletronicoRelatorioAppService conhecimentoTransporteEletronicoAppService)
        {
            _usuarioIdentity = usuarioIdentity;
            _conhecimentoTransporteEletronicoRelatorioAppService = conhecimentoTransporteEletronicoAppService;
        }

        /// <summary>
        /// The filter parameters, including the four IBGE codes and the two CodigoDescricaoDto
        /// values, go to the app service in the same order. This method does not inspect them, so
        /// zero codes or null descriptors reach the app service as they are.
        /// </summary>
        public Task<IEnumerable<ConhecimentoTransporteEletronicoRelatorioDto>> ObterConhecimentosTransporteEletronicoPorPeriodo(string pessoaReferencia, DateTime dataInicial, DateTime dataFinal, bool consolidado, CodigoDescricaoDto situacao, CodigoDescricaoDto tipoFiltroPessoa, int municipioOrigemCodigoIbge, int ufOrigemCodigoIbge, int municipioCodigoIbge, int ufCodigoIbge)
        {
            // StartNew queues the work on the current TaskScheduler and returns at once. An
            // exception thrown by the app service faults the returned task instead of escaping
            // this method.
            return Task.Factory.StartNew(() => _conhecimentoTransporteEletronicoRelatorioAppService.ObterConhecimentosTransporteEletronicoPorPeriodo(pessoaReferencia, dataInicial, dataFinal, consolidado, situacao, tipoFiltroPessoa, municipioOrigemCodigoIbge, ufOrigemCodigoIbge, municipioCodigoIbge, ufCodigoIbge, _usuarioIdentity));
        }

        public Task<ApuracaoIcmsDto> ObterApuracoesIcms(DateTime dataInicial, DateTime dataFinal)
        {
            // The lambda reads _usuarioIdentity when the task runs, not when the task is created.
            return Task.Factory.StartNew(() => _conhecimentoTransporteEletronicoRelatorioAppService.ObterApuracoesIcms(dataInicial, dataFinal, _usuarioIdentity));
        }

        public Task<ApuracaoIcmsDto> ObterApuracoesIcmsPorMovimentacao(DateTime dataInicial, DateTime dataFinal, string operacaoFiscalReferencia)
        {
            // Works like ObterApuracoesIcms but also forwards operacaoFiscalReferencia, placed
            // just before the identity.
            return Task.Factory.StartNew(() => _conhecimentoTransporteEletronicoRelatorioAppService.ObterApuracoesIcmsPorMovimentacao(dataInicial, dataFinal, operacaoFiscalReferencia, _usuarioIdentity));
        }
    }
}
