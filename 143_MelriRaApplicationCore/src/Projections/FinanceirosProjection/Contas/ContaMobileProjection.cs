using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Contas
{
    public static class ContaMobileProjection
    {
        public static ContaMobileDto ProjectedAsMobileDto(this Conta conta)
        {
            // Returns an empty ContaMobileDto instead of null, so a missing account still yields
            // an object the caller can read.
            if (conta.IsNull())
            {
                return new ContaMobileDto();
            }

            // EmiteBoleto is set from conta.Is<AgenciaBoleto>(). Id goes through
            // ToStringEmptyWhenDefault, not plain ToString.
            var contaMobileDto = new ContaMobileDto
            {
                Id = conta.Id.ToStringEmptyWhenDefault(),
                Descricao = conta.Descricao.ToStringEmptyWhenNull(),
                EmiteBoleto = conta.Is<AgenciaBoleto>(),
            };

            // The result is cast with "as", so EntityProjection must hand back a ContaMobileDto;
            // otherwise dto is null and the assignments below throw.
            var dto = EntityProjection.ProjectedAsDto(contaMobileDto, conta) as ContaMobileDto;

            // The lambda gets the account viewed as an Agencia and copies its four number and
            // digit fields as strings.
            conta.ToDo<Agencia>(agencia =>
            {
                dto.NumeroConta = agencia.NumeroConta.ToStringEmptyWhenNull();
                dto.DigitoConta = agencia.DigitoConta.ToStringEmptyWhenNull();
                dto.NumeroAgencia = agencia.NumeroAgencia.ToStringEmptyWhenNull();
                dto.DigitoAgencia = agencia.DigitoAgencia.ToStringEmptyWhenNull();
            });

            return dto;
        }

        public static IEnumerable<ContaMobileDto> ProjectedAsMobileCollectionDto(this IEnumerable<Conta> contas)
        {
            // A null sequence is turned into an empty list, so a null argument reaches no Select
            // call.
            var listContas = contas.ToListEmptyWhenNull();

            if (!listContas.Any())
            {
                return Enumerable.Empty<ContaMobileDto>();
            }

            // Select is deferred: each Conta is projected only when the result is enumerated, and
            // again on every later enumeration.
            return listContas.Select(ProjectedAsMobileDto);
        }
    }
}
