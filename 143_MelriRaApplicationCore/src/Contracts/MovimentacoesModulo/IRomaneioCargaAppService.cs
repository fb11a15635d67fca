/*
 * Declares the application contract for romaneio de carga records. Create and update come from the
 * generic company-scoped add and update contracts for RomaneioCargaDto. This interface adds a
 * check for an already referenced movimentação, history entries, paged search and two reports.
 * Every member here takes the caller's IUsuarioIdentity.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Threading.Tasks;

namespace MelriRa.Application.Core.Contracts.MovimentacoesModulo
{
    public interface IRomaneioCargaAppService : IAdicionarEmpresaAppService<RomaneioCargaDto>,
                                                  IAtualizarEmpresaAppService<RomaneioCargaDto>
    {
        /// <summary>
        /// Returns a bool for a movimentação reference string; callers can check it before linking
        /// that movimentação again.
        /// </summary>
        bool IsMovimentacaoReferenciadaAnteriormente(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity);
        /// <summary>
        /// Takes a history DTO but returns the whole RomaneioCargaDto.
        /// </summary>
        RomaneioCargaDto AdicionarHistorico(HistoricoRomaneioCargaDto dto, IUsuarioIdentity usuarioIdentity);
        Task<PaginaEntityDto> Pesquisar(PesquisaDto objetoPesquisa, IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// The situation filter is a plain int, not a typed enum.
        /// </summary>
        RomaneioCargaResumoRelatorioDto ObterRomaneiosCargaPorPeriodoSituacaoEVendedor(DateTime dataInicial,
                                                                                                 DateTime dataFinal,
                                                                                                 string vendedorReferencia,
                                                                                                 int situacao,
                                                                                               IUsuarioIdentity usuarioIdentity);

        /// <summary>
        /// Unlike the summary report above, this one has no seller filter and returns one DTO per
        /// entry.
        /// </summary>
        IEnumerable<RomaneioCargaRelatorioPorCidadeBairroDto> ObterRomaneiosCargaPorCidadeEBairro(DateTime dataInicial,
                                                                                             DateTime dataFinal,
                                                                                             int situacao,
                                                                                             IUsuarioIdentity usuarioIdentity);
    }
}
