/*
 * Converts a CNH domain object to a CNHDto and back. A null CNH becomes a CNHDtoNull, its string
 * fields default to empty strings, and a CNHDtoNull converts back to null. The Uf member goes
 * through its own projection in each direction.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Helper;


namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class CNHProjection
    {
        public static CNHDto ProjectedAsDto(this CNH cnh)
        {
            if (!cnh.IsNull())
            {
                return new CNHDto
                {
                    DataExpedicao = cnh.DataExpedicao,
                    OrgaoEmissor = cnh.OrgaoEmissor.ToStringEmptyWhenNull(),
                    DataValidade = cnh.DataValidade,
                    Categoria = cnh.Categoria.ToStringEmptyWhenNull(),
                    Serie = cnh.Serie.ToStringEmptyWhenNull(),
                    Uf = cnh.Uf.ProjectedAsDto(),
                    Numero = cnh.Numero.ToStringEmptyWhenNull()
                };
            }

            return new CNHDtoNull();
        }

        public static CNH Morfar(this CNHDto cnhDto)
        {
            // Only a CNHDtoNull is rejected here. Every other DTO is built through the factory,
            // and its Uf is converted back by its own Morfar.
            if (!cnhDto.Is<CNHDtoNull>())
            {
                return CNHFactory.Init()

                    .SetarNumero(cnhDto.Numero)
                    .SetarUf(cnhDto.Uf.Morfar())
                    .SetarDataExpedicao(cnhDto.DataExpedicao)
                    .SetarOrgaoEmissor(cnhDto.OrgaoEmissor)
                    .SetarDataValidade(cnhDto.DataValidade)
                    .SetarCategoria(cnhDto.Categoria)
                    .SetarSerie(cnhDto.Serie)

                    .Criar();
            }

            return null;
        }
    }
}
