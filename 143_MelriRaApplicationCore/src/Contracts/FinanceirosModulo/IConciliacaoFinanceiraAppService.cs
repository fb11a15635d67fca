/*
 * Declares the financial reconciliation contract, combining add, activate, deactivate and active
 * and inactive search contracts for ConciliacaoFinanceiraDto with two asynchronous operations
 * keyed by a parcela reference, both returning a RecebimentoDto.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Financeiros.ConciliacoesBancarias;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.FinanceirosModulo
{
    public interface IConciliacaoFinanceiraAppService :
        IEntityAdicionarAtivarDesativarService<ConciliacaoFinanceiraDto>,
        IAdicionarAppService<ConciliacaoFinanceiraDto>,
        IPesquisaAtivosAppService,
        IPesquisaInativosAppService,
        IDesativarService<ConciliacaoFinanceiraDto>,
        IAtivarService<ConciliacaoFinanceiraDto>
    {
        /// <summary>
        /// Only Conciliar takes the gerarNovosCodigosPagamentoNt2020006 flag; EstornarConciliacao
        /// takes the reference alone.
        /// </summary>
        Task<RecebimentoDto> Conciliar(string parcelaReferencia, bool gerarNovosCodigosPagamentoNt2020006);
        Task<RecebimentoDto> EstornarConciliacao(string parcelaReferencia);
    }
}
