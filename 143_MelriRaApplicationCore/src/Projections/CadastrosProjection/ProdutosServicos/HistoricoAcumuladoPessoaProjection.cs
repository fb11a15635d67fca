/*
 * Flattens the accumulated per-person stock history records into DTOs. Numeric and date fields are
 * copied as they are, while null text fields (name, document, phone, municipality, state and
 * movement type) become empty strings. The collection method maps each element through the
 * single-record method.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    public static class HistoricoAcumuladoPessoaProjection
    {
        /// <summary>
        /// There is no null guard, so this method expects a non-null record; only the string fields
        /// are normalised.
        /// </summary>
        public static HistoricoAcumuladoPessoaDto ProjectedAsDto(this HistoricoEstoqueAcumuladoPessoa historicoEstoqueAcumuladoPessoa)
        {
            return new HistoricoAcumuladoPessoaDto
            {
                Quantidade = historicoEstoqueAcumuladoPessoa.Quantidade,
                TipoMovimentacao = historicoEstoqueAcumuladoPessoa.TipoMovimentacao,
                Total = historicoEstoqueAcumuladoPessoa.Total,
                NomePessoa = historicoEstoqueAcumuladoPessoa.NomePessoa.ToStringEmptyWhenNull(),
                CpfCnpj = historicoEstoqueAcumuladoPessoa.CpfCnpj.ToStringEmptyWhenNull(),
                Telefone = historicoEstoqueAcumuladoPessoa.Telefone.ToStringEmptyWhenNull(),
                DataUltimaMovimentacao = historicoEstoqueAcumuladoPessoa.DataUltimaMovimentacao,
                Municipio = historicoEstoqueAcumuladoPessoa.Municipio.ToStringEmptyWhenNull(),
                Uf = historicoEstoqueAcumuladoPessoa.Uf.ToStringEmptyWhenNull(),
                TipoMovimentoEstoque = historicoEstoqueAcumuladoPessoa.TipoMovimentoEstoque.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<HistoricoAcumuladoPessoaDto> ProjectedAsCollectionDto(
            this IEnumerable<HistoricoEstoqueAcumuladoPessoa> estoquesTiposMovimentacaoPessoa)
        {
            // Null or empty input returns an empty sequence instead of null. Otherwise the result
            // is a lazy Select over the original sequence, which is evaluated when the caller
            // enumerates it.
            if (estoquesTiposMovimentacaoPessoa.ToListEmptyWhenNull().Any() == false)
                return Enumerable.Empty<HistoricoAcumuladoPessoaDto>();

            return estoquesTiposMovimentacaoPessoa.Select(ProjectedAsDto);

        }
    }
}
