/*
 * Turns stored history entries of a company's product or service movements into DTOs for the
 * application layer. The public ProjectedAsCollectionDto is the entry point, and it hands each
 * element to the private ProjectedAsDto extension, which builds one DTO per entry. Text fields are
 * normalised so the DTO never carries null strings, while numbers, dates and flags are copied
 * unchanged.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;

#endregion

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class HistoricoMovimentacaoProdutoServicoEmpresaProjection
    {
        public static IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> ProjectedAsCollectionDto(
            this IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresa> movimentacoes)
        {
            // The emptiness test runs on the list from ToListEmptyWhenNull, but Select runs on the
            // original sequence. So the source is enumerated again, and each DTO is built only
            // when the caller enumerates the result.
            if (movimentacoes.ToListEmptyWhenNull().Any())
                return movimentacoes.Select(ProjectedAsDto);

            return Enumerable.Empty<HistoricoMovimentacaoProdutoServicoEmpresaDto>();
        }

        static HistoricoMovimentacaoProdutoServicoEmpresaDto ProjectedAsDto(this HistoricoMovimentacaoProdutoServicoEmpresa historico)
        {
            // Situacao is cast to CodigoDescricao and only its Descricao text is kept. It is then
            // blanked if null, like the other strings.
            return new HistoricoMovimentacaoProdutoServicoEmpresaDto
            {
                TipoMovimentacao = historico.TipoMovimentacao,
                Numero = historico.Numero,
                Emissao = historico.Emissao,
                EntradaSaida = historico.EntradaSaida,
                Efetivacao = historico.Efetivacao,
                NomePessoa = historico.NomePessoa.ToStringEmptyWhenNull(),
                CpfCnpj = historico.CpfCnpj.ToStringEmptyWhenNull(),
                Uf = historico.Uf.ToStringEmptyWhenNull(),
                Municipio = historico.Municipio.ToStringEmptyWhenNull(),
                Situacao = ((CodigoDescricao)historico.Situacao).Descricao.ToStringEmptyWhenNull(),
                Preco = historico.Preco,
                Quantidade = historico.Quantidade,
                Total = historico.Total,
                NomeVendedor = historico.NomeVendedor.ToStringEmptyWhenNull(),
                PercentualComissaoVendedor = historico.PercentualComissaoVendedor,
                NomeTecnico = historico.NomeTecnico.ToStringEmptyWhenNull(),
                PercentualComissaoTecnico = historico.PercentualComissaoTecnico,
                MovimentouEstoque = historico.MovimentouEstoque,
                ResumoFormaPagamento = historico.ResumoFormaPagamento.ToStringEmptyWhenNull(),
                ResumoEspeciePagamento = historico.ResumoEspeciePagamento.ToStringEmptyWhenNull(),
                DescricaoNaturezaOperacao = historico.DescricaoNaturezaOperacao.ToStringEmptyWhenNull()
            };
        }
    }
}
