/*
 * Reduces a Pessoa to the Id and name used by mobile clients, adding the Frentista code only for a
 * Fisica. The collection method applies this to every person in the list.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class FrentistaMobileProjection
    {
        public static FrentistaMobileDto ProjectedAsFrentistaMobileDto(this Pessoa pessoa)
        {
            var dto = new FrentistaMobileDto
            {
                Id = pessoa.Id.ToStringOrEmpty(),
                Nome = pessoa.Nome.ToStringEmptyWhenNull()
            };
            // Codigo keeps its default when the person is not a Fisica.
            pessoa.ToDo((Fisica fisica) => { dto.Codigo = fisica.Frentista.Codigo; });
            return dto;
        }

        public static IEnumerable<FrentistaMobileDto> ProjectedAsFrentistaMobileCollectionDto(
            this IEnumerable<Pessoa> pessoas)
        {
            var enumerablePessoas = pessoas.ToListEmptyWhenNull();
            // Null or empty input gives an empty sequence. Otherwise the projection is deferred
            // and runs again on each enumeration.
            return !enumerablePessoas.Any()
                ? Enumerable.Empty<FrentistaMobileDto>()
                : enumerablePessoas.Select(ProjectedAsFrentistaMobileDto);
        }
    }
}
