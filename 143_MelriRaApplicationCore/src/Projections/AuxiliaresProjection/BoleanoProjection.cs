/*
 * Converts between Boleano and BoleanoDto in both directions. ProjectedAsDto copies title and
 * value and returns a BoleanoDtoNull for a null source, while Morfar rebuilds the domain object
 * through the fluent TipoFactory.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class BoleanoProjection
    {
        public static BoleanoDto ProjectedAsDto(this Boleano boleano)
        {
            if (boleano.IsNotNull())
                return new BoleanoDto
                {
                    Titulo =  boleano.Titulo.ToStringEmptyWhenNull(),
                    Valor = boleano.Valor
                };

            return new BoleanoDtoNull();
        }

        public static Boleano Morfar(this BoleanoDto boleanoDto)
        {
            // The Criar<Boleano>() result is cast with as, so a factory result of another type
            // yields null rather than an exception.
            return FluentFactory<TipoFactory>.Init()
                .SetarTitulo(boleanoDto.Titulo)
                .SetarValor(boleanoDto.Valor)
                .Criar<Boleano>() as Boleano;
        }
    }
}
