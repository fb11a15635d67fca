/*
 * Projects Devolucao aggregates into DevolucaoDto objects and rebuilds aggregates from DTOs. Both
 * directions call the projection classes of the parts: items, credit, note, stock adjustment, DAV
 * history and cancellation. Morfar needs the related movements from its caller, because the DTO
 * keeps only their references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Devolucoes
{
    public static class DevolucaoProjection
    {
        /// <summary>
        /// The cast unifies the two branches. Member access binds tighter than the conditional, so
        /// only the filled DTO gets the final ProjectedAsDto(devolucao) call. A null devolucao
        /// yields a DevolucaoDtoNull with no extra step. When TipoDevolucao is 0,
        /// MovimentacaoDescricao pairs the short type of the movement whose Id equals
        /// MovimentacaoReferencia with the Numero of the first movement. Any other type lists every
        /// movement whose Id string appears in MovimentacoesReferencia, joined by ", ". For
        /// example, two such movements with numbers 10 and 11 give "X nº: 10, Y nº: 11".
        /// </summary>
        public static DevolucaoDto ProjectedAsDto(this Devolucao devolucao) =>
            (DevolucaoDto)(devolucao.IsNull() ? new DevolucaoDtoNull() : new DevolucaoDto
            {
                NomeUsuario = devolucao.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                MovimentacoesReferencia = devolucao.MovimentacoesReferencia?.ToListEmptyWhenNull() ?? new List<string>(),
                MovimentacaoReferencia = devolucao.MovimentacaoReferencia.ToStringEmptyWhenDefault(),
                #region MovimentacaoDescricao Mi
                MovimentacaoDescricao = devolucao.TipoDevolucao.Equals(0)
                    ? string.Format("{0} nº: {1}", devolucao.Movimentacoes.Where(x => x.Id.Equals(devolucao.MovimentacaoReferencia)).FirstOrDefault().Tipo.RetornarDescricaoCurta() ?? string.Empty, devolucao.Movimentacoes.FirstOrDefault().Numero)
                    : string.Join(", ", devolucao.Movimentacoes
                        .Where(x => devolucao.MovimentacoesReferencia.Contains(x.Id.ToString()))
                        .Select(x => string.Format("{0} nº: {1}", x.Tipo.RetornarDescricaoCurta(), x.Numero))),
                #endregion MovimentacaoDescricao Mi
                MovimentacaoDataHoraEmissao = devolucao.Movimentacoes.FirstOrDefault()?.DataHoraEmissao ?? DateTime.MinValue,
                Itens = devolucao.Itens.ProjectedAsCollectionDto(),
                Credito = devolucao.CreditoDevolucao.ProjectedAsDto(),
                NotaDevolucao = devolucao.NotaDevolucao.ProjectedAsDto(),
                AjusteEstoqueMei = devolucao.AjusteEstoqueMei.ProjectedAsDto(),
                HistoricoDavDevolvido = devolucao.HistoricoDavDevolvido.ProjectedAsDto(),
                Cancelamento = devolucao.Cancelamento.ProjectedAsDto(),
                PessoaNome = devolucao.Pessoa.Nome.ToStringEmptyWhenNull(),
                PessoaDocumento = devolucao.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                PessoaReferencia = devolucao.PessoaReferencia.ToStringEmptyWhenDefault(),
                Cancelado = devolucao.Cancelado,
                TipoDevolucao = devolucao.TipoDevolucao
            }.ProjectedAsDto(devolucao));
                
        /// <summary>
        /// Null or empty input gives an empty sequence. It is typed as DevolucaoDtoNull, which the
        /// IEnumerable&lt;DevolucaoDto&gt; return type accepts through covariance.
        /// </summary>
        public static IEnumerable<DevolucaoDto> ProjectedAsCollectionDto(this IEnumerable<Devolucao> devolucoes)
        {
            var transacoes = devolucoes.ToListEmptyWhenNull();
            return (!transacoes.Any() ? Enumerable.Empty<DevolucaoDtoNull>() : transacoes.Select(ProjectedAsDto));
        }

        /// <summary>
        /// A DevolucaoDtoNull gives null. Otherwise movimentacoes must hold at least one element,
        /// because First() throws on an empty sequence. The first movement becomes the single
        /// reference, and all of them become the reference list and the attached movements. The
        /// sequence is enumerated three times, so it should be a list or array rather than a lazy
        /// query. The company reference and user name come from the caller, not from the DTO.
        /// </summary>
        public static Devolucao Morfar(this DevolucaoDto dto, string empresaReferencia, string nomeUsuario, IEnumerable<Movimentacao> movimentacoes) =>
            !dto.Is<DevolucaoDtoNull>() ? Devolucao.Criar()
                .ComPessoaReferencia(dto.PessoaReferencia.TryParseReferencia())
                .ComItens(dto.Itens.MorfarCollection())
                .ComEmpresaReferencia(empresaReferencia.TryParseReferencia())
                .ComMovimentacaoReferencia(movimentacoes.First())
                .ComMovimentacoesReferencia(movimentacoes.ToArray())
                .SetarMovimentacao(movimentacoes.ToArray())
                .ComTipoDevolucao(dto.TipoDevolucao)
                .ComNomeUsuario(nomeUsuario)
                .ComId(dto.Id.TryParseReferencia())
                .ComAtivo(dto.Ativo)
                .ComVersao(dto.Versao).Build() : null;
    }
}
