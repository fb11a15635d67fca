/*
 * Maps partial-import items of outgoing movements to DTOs and back. The collection methods build
 * the list once and return an empty sequence for null or empty input. Otherwise they map lazily
 * over that list with the single-item methods. The DTO direction copies every field, while Morfar
 * rebuilds an item from only the item number, the product reference and the quantities to import.
 */
#region Usings

using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;

#endregion

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static class MovimentacaoImportacaoParcialProjection
    {
        public static MovimentacaoImportacaoParcialDto ProjectedAsDto(this ItemImportacaoParcial item)
        {
            // EstoqueImportar is filled from EstoqueDisponivel, not from an import quantity, so
            // both DTO properties start from the same stock projection.
            return new MovimentacaoImportacaoParcialDto
            {
                Id = item.IdMovimentacao.ToStringEmptyWhenDefault(),
                ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                DescricaoProdutoServico = item.DescricaoProdutoServico.ToStringEmptyWhenNull(),
                NumeroItem = item.Numero,
                NumeroMovimentacao = item.NumeroMovimentacao,
                EstoqueDisponivel = item.EstoqueDisponivel.ProjectedAsDto(),
                QuantidadeImportada = item.QuantidadeImportada,
                QuantidadeOriginal = item.QuantidadeOriginal,
                EstoqueImportar = item.EstoqueDisponivel.ProjectedAsDto(),
                PodeAlterarQuantidadeImportar = item.PodeAlterarQuantidadeImportar
            };
        }

        public static IEnumerable<MovimentacaoImportacaoParcialDto> ProjectedAsCollectionDto(this IEnumerable<ItemImportacaoParcial> itens)
        {
            var itensToList = itens.ToListEmptyWhenNull();

            if(!itensToList.Any())
                return Enumerable.Empty<MovimentacaoImportacaoParcialDto>();

            // Select runs over the materialised list, so each enumeration of the result projects
            // the items again but does not read the source again.
            return itensToList.Select(ProjectedAsDto);
        }

        public static IEnumerable<ItemImportacaoParcial> MorfarCollection(this IEnumerable<MovimentacaoImportacaoParcialDto> itens)
        {
            var itensToList = itens.ToListEmptyWhenNull();

            if(!itensToList.Any())
                return Enumerable.Empty<ItemImportacaoParcial>();

            return itensToList.Select(Morfar);
        }

        public static ItemImportacaoParcial Morfar(this MovimentacaoImportacaoParcialDto dto)
        {
            // Id, description and the original and imported quantities are not read back. If
            // EstoqueImportar.Morfar returns null, the null-conditional passes null to
            // ComQuantidadesImportar.
            return ItemImportacaoParcial.Criar()
                    .ComNumero(dto.NumeroItem)
                    .ComProdutoServicoEmpresaReferencia(dto.ProdutoServicoEmpresaReferencia.TryParseReferencia())
                    .ComQuantidadesImportar(dto.EstoqueImportar.Morfar(decimal.Zero)?.Quantidades);
        }
    }
}
