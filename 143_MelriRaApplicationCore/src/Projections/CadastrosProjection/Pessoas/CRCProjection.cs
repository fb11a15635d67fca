/*
 * Turns a CRC domain value into a CRCDto, copying Numero as text that is empty when null, and
 * projecting Uf through its own ProjectedAsDto extension.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class CRCProjection
    {
        public static CRCDto ProjectedAsDto(this CRC crc)
        {
            // A null CRC yields a CRCDtoNull instance rather than null, so callers get a DTO
            // object they can read without a null check of their own.
            if (HelperObject.IsNull(crc))
                return new CRCDtoNull();

            return new CRCDto()
            {
                Numero = crc.Numero.ToStringEmptyWhenNull(),
                Uf = crc.Uf.ProjectedAsDto()
            };
        }
    }
}
