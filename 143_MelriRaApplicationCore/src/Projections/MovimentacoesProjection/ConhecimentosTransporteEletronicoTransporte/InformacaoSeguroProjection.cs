/*
 * Maps insurance entries between the domain InformacaoSeguro and its DTO, both singly and as
 * sequences. Strings are normalised in each direction: null becomes an empty string toward the
 * DTO, and an empty string becomes null toward the domain. The collection methods return an empty
 * sequence when there is no input and otherwise a lazy Select, so elements are projected only when
 * the result is enumerated.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    public static class InformacaoSeguroProjection
    {
        public static Application.Main.Dto.ConhecimentosTransporteEletronico.InformacaoSeguroDto ProjectedAsDto(
            this InformacaoSeguro obj)
        {
            if (!obj.IsNull())
                return new Application.Main.Dto.ConhecimentosTransporteEletronico.InformacaoSeguroDto()
                {
                    NomeSeguradora = obj.NomeSeguradora.ToStringEmptyWhenNull(),
                    Responsavel = obj.Responsavel,
                    Apolice = obj.Apolice.ToStringEmptyWhenNull()
                };

            // A null source still yields a new DTO, with its members at whatever defaults the DTO
            // class sets.
            return new Application.Main.Dto.ConhecimentosTransporteEletronico.InformacaoSeguroDto();
        }

        public static IEnumerable<Application.Main.Dto.ConhecimentosTransporteEletronico.InformacaoSeguroDto>
            ProjectedAsCollectionDto(
                this IEnumerable<InformacaoSeguro> objs)
        {
            var dados = objs.ToListEmptyWhenNull();

            if (!dados.Any())
                return Enumerable.Empty<Application.Main.Dto.ConhecimentosTransporteEletronico.InformacaoSeguroDto>();

            return dados.Select(ProjectedAsDto);
        }

        public static InformacaoSeguro Morfar(
            this Application.Main.Dto.ConhecimentosTransporteEletronico.InformacaoSeguroDto dto)
        {
            // The dto is dereferenced without a check, so it must not be null. For example, an
            // Apolice of "" becomes null, while Responsavel is copied as it is.
            return InformacaoSeguro
                .Criar()
                .ComApolice(dto.Apolice.IsEmptyUseNull())
                .ComNomeSeguradora(dto.NomeSeguradora.IsEmptyUseNull())
                .ComResponsavel(dto.Responsavel)
                ;
        }

        public static IEnumerable<InformacaoSeguro> MorfarCollection(
            this IEnumerable<Application.Main.Dto.ConhecimentosTransporteEletronico.InformacaoSeguroDto> dtos)
        {
            var dtosArray = dtos.ToListEmptyWhenNull();

            if (!dtosArray.Any())
                return Enumerable.Empty<InformacaoSeguro>();

            // Each enumeration of the returned sequence builds fresh InformacaoSeguro objects,
            // because the Select is not materialised.
            return dtosArray.Select(Morfar);
        }
    }
}
