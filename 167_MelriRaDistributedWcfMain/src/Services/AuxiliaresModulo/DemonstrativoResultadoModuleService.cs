/*
 * Read-only WCF facade for annual result reports. Each of its seven operations passes the request
 * DTO and the injected user identity, unchanged, to the matching method of
 * IDemonstrativoResultadoAppService and awaits the result. The service does no validation or
 * mapping itself, so any filtering by company, period or user happens behind that call. It is
 * marked NoProtected where the other services in this module use Protected, and none of its
 * operations carries a Permissao demand.
 */
using System;
using System.Security.Permissions;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Distributed.Wcf.Core.Attributes;
using MelriRa.Distributed.Wcf.Core.ErrorHandlers;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;


namespace MelriRa.Distributed.Wcf.Main.Services.AuxiliaresModulo
{
    /// <summary>
    /// UseSynchronizationContext = false lets WCF run operations without marshalling them onto a
    /// captured synchronization context, so the awaits below resume on pool threads; PerCall still
    /// gives one instance per request.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple,
        UseSynchronizationContext = false)]
    [ApplicationErrorHandler]
    [NoProtected]
    public class DemonstrativoResultadoModuleService :
        IDemonstrativoResultadoModuleService
    {
        private readonly IDemonstrativoResultadoAppService _demonstrativoResultadoAppService;
        private readonly IUsuarioIdentity _usuarioIdentity;

        public DemonstrativoResultadoModuleService(IDemonstrativoResultadoAppService demonstrativoResultadoAppService,
            IUsuarioIdentity usuarioIdentity)
        {
            _demonstrativoResultadoAppService = demonstrativoResultadoAppService;
            _usuarioIdentity = usuarioIdentity;
        }

        public async Task<BalanceteAnualDto> ObterBalanceteAnualPlanoContas(BalanceteBaseDto parametroPesquisaBalanceteDto)
        {
            // The whole identity object is passed, not just IdEmpresa as
            // AutoatendimentoBalancaModuleService and PainelPedidosModuleService do, leaving the
            // app service to pick which user fields it uses.
            return await _demonstrativoResultadoAppService.ObterBalanceteAnualPlanoContas(parametroPesquisaBalanceteDto, _usuarioIdentity);
        }

        public async Task<BalancetesAnuaisPlanoContasDto> ObterBalancetesAnuaisPlanoContas(
            BalanceteBaseDto parametroPesquisaBalanceteDto)
        {
            return await _demonstrativoResultadoAppService.ObterBalancetesAnuaisPlanoContas(parametroPesquisaBalanceteDto, _usuarioIdentity);
        }

        public async Task<BalanceteAnualDto> ObterBalanceteAnualCentroCustos(BalanceteBaseDto parametroPesquisaBalanceteDto)
        {
            return await _demonstrativoResultadoAppService.ObterBalanceteAnualCentroCustos(parametroPesquisaBalanceteDto, _usuarioIdentity);
        }

        /// <summary>
        /// The two cash-flow queries take FluxoCaixaBaseDto instead of BalanceteBaseDto, so they
        /// share one filter shape that is separate from the three balance queries above.
        /// </summary>
        public async Task<SaldoContaAnualDto> ObterSaldosContasAnual(FluxoCaixaBaseDto parametroPesquisaSaldoContaDto)
        {
            return await _demonstrativoResultadoAppService.ObterSaldosContasAnual(parametroPesquisaSaldoContaDto, _usuarioIdentity);
        }

        public async Task<RecebimentosPagamentosAnualDto> ObterRecebimentosPagamentosAnual(FluxoCaixaBaseDto parametroPesquisaRecebimentosPagamentosDto)
        {
            return await _demonstrativoResultadoAppService.ObterRecebimentosPagamentosAnual(parametroPesquisaRecebimentosPagamentosDto, _usuarioIdentity);
        }

        /// <summary>
        /// Its input is the GeradorArquivoInventarioDto from the fiscal-files DTO namespace rather
        /// than a balance or cash-flow filter.
        /// </summary>
        public async Task<InventarioAnualDto> ObterInventarioMensal(GeradorArquivoInventarioDto geradorArquivoInventarioDto)
        {
            return await _demonstrativoResultadoAppService.ObterInventarioMensal(geradorArquivoInventarioDto, _usuarioIdentity);
        }

        /// <summary>
        /// Returns a plain sequence of per-product rows rather than a wrapper DTO, exactly as the
        /// app service yields it.
        /// </summary>
        public async Task<System.Collections.Generic.IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto>> ObterCustoLucroMercadoriaAnual(
            CustoLucroMercadoriaDto custoLucroMercadoriaDto)
        {
            return await _demonstrativoResultadoAppService.ObterCustoLucroMercadoriaAnual(custoLucroMercadoriaDto, _usuarioIdentity);
        }
    }
}
