/*
 * Maps Texto entities to TextoDto and back. A null Texto becomes a TextoDtoNull; otherwise Titulo
 * and Valor are copied across, and Morfar rebuilds the entity through the TipoFactory fluent
 * builder.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class TextoProjection
    {
        public static TextoDto ProjectedAsDto(this Texto texto)
        {
            if (texto.IsNull()) return new TextoDtoNull();

            return new TextoDto
            {
                Titulo = texto.Titulo.ToStringEmptyWhenNull(),
                Valor = texto.Valor.ToStringEmptyWhenNull()
            };
        }

        public static Texto Morfar(this TextoDto texto)
        {
            // Any TextoDto, a TextoDtoNull included, reaches the builder; the as cast yields null
            // if Criar returns another type.
            return FluentFactory<TipoFactory>.Init()
                .SetarTitulo(texto.Titulo)
                .SetarValor(texto.Valor)
                .Criar<Texto>() as Texto;
        }
    }
}
