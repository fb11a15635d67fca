/*
 * Account movement reporting contract covering account flow, cash book, monthly cash book summary,
 * account movement, daily summary and financial summary. Each works over a period or a date and
 * takes the caller's identity. ObterFluxoConta, ObterLivroCaixa, ObterContaMovimentacao and
 * ObterLivroCaixaComDadosEspeciePagamento return Tasks. The monthly summary, ResumoDiario and
 * ObterResumoFinanceiro return their results directly.
 */
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IContaMovimentacaoRelatorioAppService
    {
        Task<FluxoContaDto> ObterFluxoConta(DateTime dataInicial,
                                            DateTime dataFinal,
                                            bool consolidado,
                                            string contaReferencia,
                                            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Accepts several account references at once. ObterResumoMensalLivroCaixa below takes a
        /// single contaReferencia with the same plan-of-accounts and cost center filters.
        /// </summary>
        Task<IEnumerable<LivroCaixaDto>> ObterLivroCaixa(DateTime dataInicial,
                                                         DateTime dataFinal,
                                                         IEnumerable<string> contasReferencia,
                                                         string planoContaReferencia,
                                                         string centroCustoReferencia,
                                                         bool consolidado,
                                                         IUsuarioIdentity usuarioIdentity);

        IEnumerable<LivroCaixaResumoMensalDto> ObterResumoMensalLivroCaixa(DateTime dataInicial,
                                                         DateTime dataFinal,
                                                         string contaReferencia,
                                                         string planoContaReferencia,
                                                         string centroCustoReferencia,
                                                         bool consolidado,
                                                         IUsuarioIdentity usuarioIdentity);

        Task<ContaMovimentacaoDto> ObterContaMovimentacao(DateTime dataInicial, DateTime dataFinal, string contaReferencia, bool consolidado,
            IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Takes a single date instead of a range, and has no consolidado flag.
        /// </summary>
        ResumoDiarioDto ResumoDiario(DateTime data, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// quarentaColunas is a caller-supplied flag passed along with the period. It is the only
        /// option besides the dates and identity.
        /// </summary>
        IEnumerable<ResumoFinanceiroDto> ObterResumoFinanceiro(DateTime dataInicial,
                                                                DateTime dataFinal,
                                                                bool quarentaColunas,
                                                                IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Same shape as ObterLivroCaixa, but without the planoContaReferencia and
        /// centroCustoReferencia filters.
        /// </summary>
        Task<IEnumerable<LivroCaixaDto>> ObterLivroCaixaComDadosEspeciePagamento(DateTime dataInicial,
                                                                                 DateTime dataFinal,
                                                                                 IEnumerable<string> contasReferencia,
                                                                                 bool consolidado,
                                                                                 IUsuarioIdentity usuarioIdentity);
    }
}
