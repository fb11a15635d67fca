/*
 * Maps company stock entries to DTOs by projecting each entry's company and stock through their
 * own ProjectedAsDto extensions.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using System.Collections.Generic;
    using System.Linq;

    public static class EstoqueEmpresaProjection
    {
        public static EstoqueEmpresaDto ProjectedAsDto(this EstoqueEmpresa estoqueEmpresa)
        {
            var estoqueEmpresaDto = new EstoqueEmpresaDto
            {
                Empresa = estoqueEmpresa.Empresa.ProjectedAsDto(),
                Estoque = estoqueEmpresa.Estoque.ProjectedAsDto()
            };
            return estoqueEmpresaDto;
        }

        public static IEnumerable<EstoqueEmpresaDto> ProjectedAsCollectionDto(this IEnumerable<EstoqueEmpresa> estoquesEmpresa)
        {
            // A null or empty source yields an empty sequence instead of null. Otherwise the
            // Select is deferred, so the entries are projected only when the caller enumerates the
            // result, and the source is read again at that point.
            return (!estoquesEmpresa.ToListEmptyWhenNull().Any()) ? Enumerable.Empty<EstoqueEmpresaDto>() : estoquesEmpresa.Select(ProjectedAsDto);
        }
    }
}
