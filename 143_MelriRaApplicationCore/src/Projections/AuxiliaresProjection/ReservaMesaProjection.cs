/*
 * Maps table reservations between DTOs and domain entities. Morfar builds an entity with a company
 * reference supplied by the caller. ProjectedAsDto and ProjectedAsMobileDto copy the reservation
 * fields and then pass the DTO, with the entity, through EntityProjection.ProjectedAsDto. The
 * mobile form differs in carrying both timestamps as formatted strings. The collection methods
 * apply these to each item of a sequence.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ReservaMesaProjection
    {
        public static ReservaMesa Morfar(this ReservaMesaDto reserva, string idEmpresa)
        {
            if (HelperObject.Is<ReservaMesaDtoNull>(reserva))
                return null;

            // The company reference comes from idEmpresa, not from the DTO.
            return ReservaMesa.Criar()
                .ComId(reserva.Id)
                .ComEmpresaReferencia(idEmpresa)
                .ComDataHora(reserva.DataHora)
                .ComNumeroMesa(reserva.NumeroMesa)
                .ComObservacao(reserva.Observacao)
                .ComDataHoraExpiracao(reserva.DataHoraExpiracao)
                .ComPessoa(reserva.Pessoa)
                .Build();
        }

        public static ReservaMesaDto ProjectedAsDto(this ReservaMesa reserva)
        {
            // A null entity yields a ReservaMesaDtoNull object rather than null, so callers can
            // test it with HelperObject.Is.
            if (HelperObject.IsNull(reserva))
                return new ReservaMesaDtoNull();

            // The DTO is filled with the reservation fields first and then handed to
            // EntityProjection along with the entity. The result is cast back to ReservaMesaDto.
            return (ReservaMesaDto)EntityProjection.ProjectedAsDto(new ReservaMesaDto()
            {
                DataHora = reserva.DataHora,
                Pessoa = reserva.Pessoa.ToStringEmptyWhenNull(),
                NumeroMesa = reserva.NumeroMesa,
                Observacao = reserva.Observacao.ToStringEmptyWhenNull(),
                DataHoraExpiracao = reserva.DataHoraExpiracao,
            }, reserva);
        }

        public static IEnumerable<ReservaMesaDto> ProjectedAsCollectionDto(this IEnumerable<ReservaMesa> reservas)
        {
            var _reservas = reservas.ToListEmptyWhenNull();

            if (!_reservas.Any())
                return Enumerable.Empty<ReservaMesaDtoNull>();

            return _reservas.Select(ProjectedAsDto);
        }

        public static ReservaMesaMobileDto ProjectedAsMobileDto(this ReservaMesa reserva)
        {
            if (HelperObject.IsNull(reserva))
                return new ReservaMesaMobileDto();

            return (ReservaMesaMobileDto)EntityProjection.ProjectedAsDto(new ReservaMesaMobileDto()
            {
                DataHora = reserva.DataHora.ToString("dd/MM/yyyy HH:mm:ss"),
                Pessoa = reserva.Pessoa.ToStringEmptyWhenNull(),
                NumeroMesa = reserva.NumeroMesa,
                Observacao = reserva.Observacao.ToStringEmptyWhenNull(),
                DataHoraExpiracao = reserva.DataHoraExpiracao.ToString("dd/MM/yyyy HH:mm:ss"),
            }, reserva);
        }

        public static IEnumerable<ReservaMesaMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<ReservaMesa> reservas)
        {
            var _reservas = reservas.ToListEmptyWhenNull();

            if (!_reservas.Any())
                return Enumerable.Empty<ReservaMesaMobileDto>();

            return _reservas.Select(ProjectedAsMobileDto);
        }
    }
}
