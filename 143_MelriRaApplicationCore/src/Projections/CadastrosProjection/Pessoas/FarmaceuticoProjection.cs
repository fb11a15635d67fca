/*
 * Converts pharmacists to and from FarmaceuticoDto, whose only content is the CRF registration
 * projected through CRFProjection.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class FarmaceuticoProjection
    {
        public static FarmaceuticoDto ProjectedAsDto(this Farmaceutico farmaceutico)
        {
            if (HelperObject.IsNull(farmaceutico))
                return new FarmaceuticoDtoNull();

            return new FarmaceuticoDto()
            {
                Crf = farmaceutico.Crf.ProjectedAsDto()
            };
        }

        public static Farmaceutico Morfar(this FarmaceuticoDto farmaceuticoDto)
        {
            // A FarmaceuticoDtoNull becomes null. Otherwise the nested Crf is split into its
            // number and a UF rebuilt by Uf.Morfar, and both go to FarmaceuticoFactory before
            // Criar.
            if (HelperObject.Is<FarmaceuticoDtoNull>(farmaceuticoDto))
                return null;

            return FluentFactory<FarmaceuticoFactory>
                .Init()
                .SetarNumeroCRF(farmaceuticoDto.Crf.Numero)
                .SetarUfCRF(farmaceuticoDto.Crf.Uf.Morfar())
                .Criar();
        }
    }
}
