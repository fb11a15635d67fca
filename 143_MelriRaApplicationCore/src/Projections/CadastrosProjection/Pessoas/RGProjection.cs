/*
 * Converts RG identity documents between the domain RG and RGDto, with RGFactory building the
 * entity on the way back. A null RG and an RGDtoNull map onto each other.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class RGProjection
    {
        public static RGDto ProjectedAsDto(this RG rg)
        {
            if (HelperObject.IsNull(rg))
                return new RGDtoNull();

            var rgDto = new RGDto
            {
                DataExpedicao = rg.DataExpedicao,
                OrgaoEmissor = rg.OrgaoEmissor.ToStringEmptyWhenNull(),
                Uf = rg.Uf.ProjectedAsDto(),
                Numero = rg.Numero.ToStringEmptyWhenNull()
            };

            return rgDto;
        }

        public static RG Morfar(this RGDto rgDto)
        {
            if (HelperObject.Is<RGDtoNull>(rgDto))
                return null;

            var rg = FluentFactory<RGFactory>.Init()
                .SetarNumero(rgDto.Numero)
                .SetarUF(rgDto.Uf.Morfar())
                .SetarDataExpedicao(rgDto.DataExpedicao)
                .SetarOrgaoEmissor(rgDto.OrgaoEmissor)
                .Criar();

            return rg;
        }
    }
}
