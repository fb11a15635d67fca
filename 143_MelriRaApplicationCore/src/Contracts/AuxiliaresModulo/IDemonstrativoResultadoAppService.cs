/*
 * Contract for results-statement figures, all asynchronous and all taking the caller's identity.
 * It returns annual balance figures by plan of accounts or by cost center from a BalanceteBaseDto.
 * It returns annual account balances, receipts and payments from a FluxoCaixaBaseDto. It also
 * returns inventory data from a GeradorArquivoInventarioDto and yearly cost and profit per product
 * from a CustoLucroMercadoriaDto.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IDemonstrativoResultadoAppService
    {
        Task<BalanceteAnualDto> ObterBalanceteAnualPlanoContas(BalanceteBaseDto parametroPesquisaBalanceteDto, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Shares its BalanceteBaseDto parameter with ObterBalanceteAnualPlanoContas but returns
        /// the plural BalancetesAnuaisPlanoContasDto.
        /// </summary>
        Task<BalancetesAnuaisPlanoContasDto> ObterBalancetesAnuaisPlanoContas(BalanceteBaseDto parametroPesquisaBalanceteDto,
            IUsuarioIdentity usuarioIdentity);

        Task<BalanceteAnualDto> ObterBalanceteAnualCentroCustos(BalanceteBaseDto parametroPesquisaBalanceteDto, IUsuarioIdentity usuarioIdentity);

        Task<SaldoContaAnualDto> ObterSaldosContasAnual(FluxoCaixaBaseDto parametroPesquisaSaldoContaDto,
            IUsuarioIdentity usuarioIdentity);

        Task<RecebimentosPagamentosAnualDto> ObterRecebimentosPagamentosAnual(FluxoCaixaBaseDto parametroPesquisaRecebimentosPagamentosDto,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Named as monthly, yet it returns an InventarioAnualDto. It is built from the same
        /// GeradorArquivoInventarioDto parameter type that the inventory file contract takes.
        /// </summary>
        Task<InventarioAnualDto> ObterInventarioMensal(GeradorArquivoInventarioDto geradorArquivoInventarioDto, IUsuarioIdentity usuarioIdentity);

        Task<IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto>> ObterCustoLucroMercadoriaAnual(CustoLucroMercadoriaDto custoLucroMercadoriaDto, IUsuarioIdentity usuarioIdentity);
    }
}
