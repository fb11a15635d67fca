/*
 * Converts the charter data (Fretamento) between the domain entity and FretamentoDto in both
 * directions.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ConhecimentosTransporteEletronicoTransporte
{
    /// <summary>
    /// projecao fretamento
    /// </summary>
    public static class FretamentoProjection
    {
        /// <summary>
        /// projecao fretamento
        /// </summary>
        /// <param name="fretamento"></param>
        /// <returns></returns>
        public static FretamentoDto ProjectedAsDto(this Fretamento fretamento)
        {
            // A null entity gives a FretamentoDtoNull instance, not null, so the result can be
            // used without a null check. TipoFretamento and DataHoraViagem are the only fields
            // carried across.
            return !fretamento.IsNull()
                        ? new FretamentoDto()
                        {
                            TipoFretamento = fretamento.TipoFretamento,
                            DataHoraViagem = fretamento.DataHoraViagem
                        }
                        : new FretamentoDtoNull();
        }

        /// <summary>
        /// projecao fretamento
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        public static Fretamento Morfar(this FretamentoDto dto)
        {
            // This direction returns null for a null DTO; otherwise both fields are copied and
            // Build assembles the entity.
            return !dto.IsNull()
                ? Fretamento
                    .Criar()
                    .ComTipoFretamento(dto.TipoFretamento)
                    .ComDataHoraViagem(dto.DataHoraViagem)
                    .Build()
                : null;
        }
    }
}
