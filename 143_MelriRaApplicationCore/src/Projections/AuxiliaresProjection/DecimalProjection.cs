/*
 * Converts a decimal configuration entry between domain and DTO form in the same way as the
 * date-time projection. Titulo and Valor are copied, a null entity maps to DecimalDtoNull, and
 * TipoFactory rebuilds the entity.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class DecimalProjection
    {
        /// <summary>
        /// Decimal here is the configuration type imported from the Tipos namespace, not
        /// System.Decimal, because System is not imported and the code reads Titulo and Valor from
        /// it.
        /// </summary>
        public static DecimalDto ProjectedAsDto(this Decimal @decimal)
        {
            if (HelperObject.IsNull(@decimal))
                return new DecimalDtoNull();

            return new DecimalDto
            {
                Titulo = @decimal.Titulo.ToStringEmptyWhenNull(),
                Valor = @decimal.Valor
            };
        }

        public static Decimal Morfar(this DecimalDto decimalDto)
        {
            return FluentFactory<TipoFactory>
                .Init()
                .SetarValor(decimalDto.Valor)
                .SetarTitulo(decimalDto.Titulo)
                .Criar<Decimal>() as Decimal;
        }
    }
}
