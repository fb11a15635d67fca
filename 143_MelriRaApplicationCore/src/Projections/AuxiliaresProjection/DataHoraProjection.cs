/*
 * Converts a date-time configuration entry between its domain form and its DTO, copying Titulo and
 * Valor each way. A null entity becomes a DataHoraDtoNull, and the reverse direction builds the
 * entity through TipoFactory.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class DataHoraProjection
    {
        public static DataHoraDto ProjectedAsDto(this DataHora dataHora)
        {
            if (HelperObject.IsNull(dataHora))
                return new DataHoraDtoNull();

            return new DataHoraDto
            {
                Titulo = dataHora.Titulo.ToStringEmptyWhenNull(),
                Valor = dataHora.Valor
            };
        }

        public static DataHora Morfar(this DataHoraDto dataHora)
        {
            // The Criar<DataHora> result is narrowed with as, which yields null rather than
            // throwing if the created type differs.
            return FluentFactory<TipoFactory>
                .Init()
                .SetarTitulo(dataHora.Titulo)
                .SetarValor(dataHora.Valor)
                .Criar<DataHora>() as DataHora;
        }
    }
}
