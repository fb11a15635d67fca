/*
 * Declares the synchronous queries behind a business-management view. Each method takes the same
 * PesquisaDto filter plus the caller's identity and returns a sequence of one kind of record:
 * movements, movement items, chart data, fuel supplies, accounts, payments, receipts, products and
 * services, people, or electronic transport documents. Because every member shares the filter
 * type, one PesquisaDto built by a caller can be passed to several of these calls.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Application.Core.Contracts.AuxiliaresModulo
{
    public interface IGestaoEmpresarialAppService
    {
        IEnumerable<MovimentacaoGestaoEmpresarialDto> ObterMovimentacoes(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ItemMovimentacaoDto> ObterItensMovimentacoes(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns a chart-oriented projection, separate from the full movement list returned by
        /// ObterMovimentacoes.
        /// </summary>
        IEnumerable<MovimentacaoGraficoDto> ObterMovimentacoesParaGraficos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// The identity parameter here is spelled usuarioIdenty, so callers using named arguments
        /// must use that spelling.
        /// </summary>
        IEnumerable<AbastecimentoResumoDto> ObterAbastecimentos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdenty);
        IEnumerable<ContaMovimentacaoDto> ObterContasMovimentacoes(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<PagamentoGestaoEmpresarialDto> ObterPagamentos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<RecebimentoGestaoEmpresarialDto> ObterRecebimentos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Returns payments and receipts together in one result type, alongside the separate
        /// payment and receipt queries above.
        /// </summary>
        IEnumerable<PagamentoRecebimentoGestaoEmpresarialDto> ObterPagamentosRecebimentos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ProdutoServicoResumoDto> ObterProdutosServicos(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<PessoaResumoDto> ObterPessoas(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
        IEnumerable<ConhecimentoTransporteEletronicoDto> ObterConhecimentosTransporteEletronico(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity);
    }
}
