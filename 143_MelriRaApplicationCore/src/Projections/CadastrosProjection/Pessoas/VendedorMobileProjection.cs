/*
 * Builds the lightweight VendedorMobileDto of a person, singly or for a collection. Id and Nome
 * come from the Pessoa, and Codigo is filled from the seller's internal code through a callback
 * typed on Fisica.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class VendedorMobileProjection
    {
        public static VendedorMobileDto ProjectedAsVendedorMobileDto(this Pessoa pessoa)
        {
            var dto = new VendedorMobileDto
            {
                Id = pessoa.Id.ToStringOrEmpty(),
                Nome = pessoa.Nome.ToStringEmptyWhenNull()
            };

            pessoa.ToDo((Fisica fisica) =>
            {
                dto.Codigo = fisica.Vendedor.CodigoInterno.ToString();
            });

            return dto;
        }
        
        public static IEnumerable<VendedorMobileDto> ProjectedAsVendedorMobileCollectionDto(this IEnumerable<Pessoa> pessoas)
        {
            var listPessoa = pessoas.ToListEmptyWhenNull();

            if (!listPessoa.Any())
                return Enumerable.Empty<VendedorMobileDto>();

            // Select is deferred over the copied list, so each enumeration builds fresh DTOs.
            var list =
                listPessoa
                .Select(ProjectedAsVendedorMobileDto);

            return list;
        }
    }
}
