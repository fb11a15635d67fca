/*
 * Converts Dose entities to DoseDto, singly or in sequences, and DTOs back to Dose through the
 * fluent DoseFactory. A null entity maps to a DoseDtoNull object, and that null object maps back
 * to null.
 */
using MelriRa.Application.Main.Dto.Cadastros.Doses;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Doses;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class DoseProjection
    {
        public static DoseDto ProjectedAsDto(this Dose dose)
        {
            if (HelperObject.IsNull(dose))
                return new DoseDtoNull();

            var doseDto = new DoseDto
            {
                Descricao = dose.Descricao.ToStringEmptyWhenNull()
            };

            // The other ProjectedAsDto overload fills the fields shared by all entities; this cast
            // throws InvalidCastException if that call hands back anything other than a DoseDto.
            return (DoseDto)doseDto.ProjectedAsDto(dose);
        }
        public static IEnumerable<DoseDto> ProjectedAsCollectionDto(this IEnumerable<Dose> doses)
        {
            var dosesList = doses.ToListEmptyWhenNull();

            // The DoseDtoNull element type does not matter because the sequence is empty, and
            // covariance lets it be returned as IEnumerable<DoseDto>.
            if (!dosesList.Any())
                return Enumerable.Empty<DoseDtoNull>();

            return dosesList.Select(ProjectedAsDto);
        }

        public static Dose Morfar(this DoseDto dto)
        {
            if (dto.Is<DoseDtoNull>())
                return null;

            return FluentFactory<DoseFactory>
                .Init()
                .SetarId(dto.Id)
                .SetarDescricao(dto.Descricao)
                .Criar();
        }
    }
}
