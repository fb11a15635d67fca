/*
 * Maps the Byte configuration type to ByteDto by copying title and value, and back through the
 * fluent TipoFactory. Byte here is the type from the Tipos namespace, not System.Byte, since
 * System is not imported.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ByteProjection
    {
        public static ByteDto ProjectedAsDto(this Byte @byte)
        {
            return new ByteDto
            {
                Titulo = @byte.Titulo.ToStringEmptyWhenNull(),
                Valor = @byte.Valor
            };
        }

        public static Byte Morfar(this ByteDto byteDto)
        {
            // A ByteDtoNull marker becomes null instead of being sent through the factory.
            if (byteDto.Is<ByteDtoNull>()) return null;

            return FluentFactory<TipoFactory>.Init().SetarTitulo(byteDto.Titulo)
                .SetarValor(byteDto.Valor).Criar<Byte>() as Byte;
        }
    }
}
