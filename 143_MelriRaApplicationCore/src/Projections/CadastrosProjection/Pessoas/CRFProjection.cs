/*
 * Projects a CRF domain value into a CRFDto: Numero becomes a string that is empty when absent,
 * and Uf goes through its own projection extension.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class CRFProjection
    {
        public static CRFDto ProjectedAsDto(this CRF crc)
        {
            // A null CRF maps to a CRFDtoNull object, so at this level the DTO graph holds no null
            // reference.
            if (HelperObject.IsNull(crc))
                return new CRFDtoNull();

            return new CRFDto()
            {
                Numero = crc.Numero.ToStringEmptyWhenNull(),
                Uf = crc.Uf.ProjectedAsDto()
            };
        }
    }
}
