/*
 * Exposes fuel-station report queries as a WCF service. Each operation awaits the matching call on
 * the report application service and returns its result unchanged. Every call also passes the
 * company id taken from the current user's identity, so callers never supply it themselves.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// PerCall gives each request a new instance with its own injected fields, and Multiple
    /// concurrency lets calls run in parallel.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [Protected]
    public class PostoCombustivelRelatorioModuleService : IPostoCombustivelRelatorioModuleService
    {
        private readonly IPostoCombustivelRelatorioAppService _postoCombustivelRelatorioAppService;
        /// <summary>
        /// Supplies IdEmpresa, the company id that each operation passes as the last argument to
        /// scope its query.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        /// <summary>
        /// No null checks are made here, so a missing dependency only surfaces when an operation
        /// first uses it.
        /// </summary>
        public PostoCombustivelRelatorioModuleService(IPostoCombustivelRelatorioAppService postoCombustivelRelatorioAppService,IUsuarioIdentity usuarioIdentity)
        {
            _postoCombustivelRelatorioAppService = postoCombustivelRelatorioAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        public async Task<IEnumerable<AbastecimentoRelatorioDto>> ObterAbastecimentosPorFrentista(string frentistaReferencia, string bicoReferencia, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            return await _postoCombustivelRelatorioAppService.ObterAbastecimentosPorFrentista(frentistaReferencia, bicoReferencia, dataHoraFinal, dataHoraInicial, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// The start and end dates are forwarded in the order received, followed by the company id.
        /// </summary>
        public async Task<ResumoPerdasGanhosDto> ObterResumoPerdasGanhos(DateTime dataInicial, DateTime dataFinal)
        {
            return await _postoCombustivelRelatorioAppService.ObterResumoPerdasGanhos(dataInicial, dataFinal, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<AbastecimentoDto>> ObterAbastecimentosPorBico(string bicoReferencia, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            return await _postoCombustivelRelatorioAppService.ObterAbastecimentosPorBico(bicoReferencia, dataHoraFinal, dataHoraInicial, _usuarioIdentity.IdEmpresa);
        }
        /// <summary>
        /// Returns a single report object rather than a collection, unlike most operations here.
        /// </summary>
        public async Task<RelatorioAbastecimentosDto> ObterAfericoes(string bicoReferencia, DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            return await _postoCombustivelRelatorioAppService.ObterAfericoes(bicoReferencia, dataHoraInicial, dataHoraFinal, _usuarioIdentity.IdEmpresa);
        }

        public async Task<IEnumerable<RelatorioVolumeRegistradoFaturadoDto>> ObterVolumesRegistradosEFaturados(DateTime dataHoraInicial, DateTime dataHoraFinal)
        {
            return await _postoCombustivelRelatorioAppService.ObterVolumesRegistradosEFaturados(dataHoraInicial, dataHoraFinal, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Takes the date range before the nozzle reference, unlike the other nozzle-filtered
        /// operations, and forwards them in that same order.
        /// </summary>
        public async Task<IEnumerable<RelatorioMovimentacaoAbastecimentoDto>> ObterMovimentacoesPorAbastecimento(DateTime dataHoraInicial,
            DateTime dataHoraFinal, string bicoReferencia)
        {
            return await _postoCombustivelRelatorioAppService.ObterMovimentacoesPorAbastecimento(dataHoraInicial, dataHoraFinal, bicoReferencia, _usuarioIdentity.IdEmpresa);
        }

        /// <summary>
        /// Takes no filters, so the result is limited only by the caller's company.
        /// </summary>
        public async Task<IEnumerable<TanqueDto>> ObterTanques()
        {
            return await _postoCombustivelRelatorioAppService.ObterTanques(_usuarioIdentity.IdEmpresa);
        }
    }
}
