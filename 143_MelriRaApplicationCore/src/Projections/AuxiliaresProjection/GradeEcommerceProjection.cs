/*
 * Maps product grids exchanged with the e-commerce sync service between GradeEcommerce and
 * GradeProdutoSincronizacaoEcommerceDto. GradeEcommerce uses the service's snake_case field names.
 * Each grid carries a list of rows (linhas), and those rows are mapped field by field inside the
 * same call. The collection methods copy the input into a list, return an empty sequence when
 * there is nothing to map, and otherwise map each element lazily with Select.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Ecommerce.Classes;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class GradeEcommerceProjection
    {
        public static GradeProdutoSincronizacaoEcommerceDto ProjectedAsDto(this GradeEcommerce obj)
        {
            return new GradeProdutoSincronizacaoEcommerceDto
            {
                Ativo = obj.ativo,
                Descricao = obj.descricao.ToStringEmptyWhenNull(),
                Ordem = obj.ordem,
                ProdutoEmpresaReferencia = obj.id_sistema_produto,
                GradeColunaReferencia = obj.id_sistema.ToStringEmptyWhenNull(),
                Linhas = obj.linhas.Select(linha => new GradeLinhaProdutoSincronizacaoEcommerceDto
                {
                    Ativo = linha.ativo,
                    Descricao = linha.descricao.ToStringEmptyWhenNull(),
                    Quantidade = linha.quantidade,
                    Ordem = linha.ordem,
                    GradeLinhaReferencia = linha.id_sistema.ToStringEmptyWhenNull()
                })
            };
        }

        public static IEnumerable<GradeProdutoSincronizacaoEcommerceDto> ProjectedAsCollectionDto(this IEnumerable<GradeEcommerce> objs)
        {
            // The input is copied into a list first. When that list is empty, the shared
            // Enumerable.Empty instance is returned instead of a Select.
            var gradeEcommerce = objs.ToListEmptyWhenNull();
            if (!gradeEcommerce.Any())
                return Enumerable.Empty<GradeProdutoSincronizacaoEcommerceDto>();
            else
                return gradeEcommerce.Select(ProjectedAsDto);
        }

        public static GradeEcommerce Morfar(this GradeProdutoSincronizacaoEcommerceDto dto)
        {
            return GradeEcommerce.Criar()
                .ComAtivo(dto.Ativo)
                .ComOrdem(dto.Ordem)
                .ComDescricao(dto.Descricao)
                .ComGradeColunaReferencia(dto.GradeColunaReferencia)
                .ComProdutoEmpresaReferencia(dto.ProdutoEmpresaReferencia)
                .ComLinhas(dto.Linhas.Select(linha => GradeLinhaEcommerce.Criar().ComAtivo(linha.Ativo).ComOrdem(linha.Ordem).ComDescricao(linha.Descricao).ComGradeLinhaReferencia(linha.GradeLinhaReferencia).ComQuantidade(linha.Quantidade)));
        }

        public static IEnumerable<GradeEcommerce> MorfarCollection(this IEnumerable<GradeProdutoSincronizacaoEcommerceDto> dtos)
        {
            var gradeEcommerce = dtos.ToListEmptyWhenNull();
            // Same shape as ProjectedAsCollectionDto in the opposite direction: empty input gives
            // Enumerable.Empty, anything else a lazy Select over the copied list.
            return gradeEcommerce.Any() ? gradeEcommerce.Select(Morfar) : Enumerable.Empty<GradeEcommerce>();
        }
    }
}
