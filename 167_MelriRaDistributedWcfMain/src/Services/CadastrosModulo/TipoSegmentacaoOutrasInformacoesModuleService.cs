/*
 * Exposes two read operations over WCF. Each forwards its arguments unchanged to
 * ITipoSegmentacaoAppService and returns the awaited result, adding no logic of its own. Because
 * instancing is PerCall, WCF builds a fresh object for each request, so the single injected field
 * is never shared between calls, even with ConcurrencyMode.Multiple.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.TipoSegmentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;

namespace MelriRa.Distributed.Wcf.Main.Services.CadastrosModulo
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    [ApplicationErrorHandler]
    [NoProtectedAttribute]
    public class TipoSegmentacaoOutrasInformacoesModuleService : ITipoSegmentacaoOutrasInformacoesModuleService
    {
        private readonly ITipoSegmentacaoAppService _tipoSegmentacaoAppService;

        public TipoSegmentacaoOutrasInformacoesModuleService(ITipoSegmentacaoAppService tipoSegmentacaoAppService)
        {
            _tipoSegmentacaoAppService = tipoSegmentacaoAppService;
        }

        [Permissao(SecurityAction.Demand, Modulo = 140, Direito = 1)]
        public async Task<TipoSegmentacaoOutrasInformacoesDto> ObterOutrasInformacoes(string pessoaReferencia)
        {
            return await _tipoSegmentacaoAppService.ObterOutrasInformacoes(pessoaReferencia);
        }

        [Permissao(SecurityAction.Demand, Modulo = 140, Direito = 1)]
        public async Task<IEnumerable<HistoricoMovimentacaoPessoaDto>> ObterHistoricosMovimentacaoTipoSegmentacao(string tipoSegmentacaoReferencia, DateTime dataInicial, DateTime dataFinal)
        {
            return await _tipoSegmentacaoAppService.ObterHistoricosMovimentacaoTipoSegmentacao(tipoSegmentacaoReferencia, dataInicial, dataFinal);
        }
    }
}
