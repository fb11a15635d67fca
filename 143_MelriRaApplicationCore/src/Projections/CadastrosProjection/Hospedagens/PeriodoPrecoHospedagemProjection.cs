/*
 * Maps PeriodoPrecoHospedagem entities, each a Data and Valor pair, to PeriodoPrecoHospedagemDto
 * and back through PeriodoPrecoHospedagemFactory. A null entity projects to
 * PeriodoPrecoHospedagemDtoNull, which Morfar turns back into null. The collection methods apply
 * these conversions to each element with a deferred Select.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Hospedagens
{
    public static class PeriodoPrecoHospedagemProjection
    {
        public static PeriodoPrecoHospedagemDto ProjectedAsDto(this PeriodoPrecoHospedagem periodoPrecoHospedagem)
        {
            if (HelperObject.IsNull(periodoPrecoHospedagem))
                return new PeriodoPrecoHospedagemDtoNull();

            if (!HelperObject.IsNull(periodoPrecoHospedagem))
                return new PeriodoPrecoHospedagemDto
                {
                    Data = periodoPrecoHospedagem.Data,
                    Valor = periodoPrecoHospedagem.Valor
                };

            return new PeriodoPrecoHospedagemDtoNull();
        }

        public static IEnumerable<PeriodoPrecoHospedagemDto> ProjectedAsCollectionDto(this IEnumerable<PeriodoPrecoHospedagem> periodosPrecoHospedagem)
        {
            var tiposHospedagens = periodosPrecoHospedagem.ToListEmptyWhenNull();
            // An empty input returns an empty list of the null-object type; otherwise each period
            // is projected only when the result is enumerated.
            return tiposHospedagens.Any() ? tiposHospedagens.Select(ProjectedAsDto) : new List<PeriodoPrecoHospedagemDtoNull>();
        }

        public static PeriodoPrecoHospedagem Morfar(this PeriodoPrecoHospedagemDto periodoPrecoHospedagemDto)
        {
            // A null-object DTO skips the factory and falls through to return null.
            if (!periodoPrecoHospedagemDto.Is<PeriodoPrecoHospedagemDtoNull>())
            {
                return PeriodoPrecoHospedagemFactory.Init()
                    .SetarId(periodoPrecoHospedagemDto.Id)
                    .SetarData(periodoPrecoHospedagemDto.Data)
                    .SetarValor(periodoPrecoHospedagemDto.Valor)
                    .Criar();
            }
            return null;
        }

        public static IEnumerable<PeriodoPrecoHospedagem> MorfarCollection(this IEnumerable<PeriodoPrecoHospedagemDto> periodosPreco)
        {
            if (periodosPreco.ToListEmptyWhenNull().Any())
                return periodosPreco.Select(Morfar);

            return Enumerable.Empty<PeriodoPrecoHospedagem>();
        }
    }
}
