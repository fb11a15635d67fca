/*
 * Converts salespeople between Vendedor and VendedorDto. It mirrors TecnicoProjection field for
 * field and adds CodigoInterno and SomenteComissaoSubsidiada, which are copied unchanged in both
 * directions.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Metas;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class VendedorProjection
    {
        public static VendedorDto ProjectedAsDto(this Vendedor vendedor)
        {
            if (HelperObject.IsNull(vendedor))
                return new VendedorDtoNull() as VendedorDto;

            // As in TecnicoProjection, a null Meta becomes MetaDtoNull, and a null RegiaoAtuacao
            // or Pin becomes an empty string.
            return new VendedorDto()
            {
                PercentualComissao = vendedor.PercentualComissao,
                RegiaoAtuacao = vendedor.RegiaoAtuacao.ToStringEmptyWhenNull(),
                Pin = vendedor.Pin.ToStringEmptyWhenNull(),
                Comissao = vendedor.Comissao.ProjectedAsDto(),
                BaseCalculoComissao = vendedor.BaseCalculoComissao,
                CodigoInterno = vendedor.CodigoInterno,
                SomenteComissaoSubsidiada = vendedor.SomenteComissaoSubsidiada,
                Meta = vendedor.Meta?.ProjectedAsDto() ?? new MetaDtoNull()
            };
        }

        public static Vendedor Morfar(this VendedorDto vendedorDto)
        {
            if (HelperObject.Is<VendedorDtoNull>(vendedorDto))
                return null;

            // The same ColaboradorFactory used for technicians builds the entity, and
            // Criar<Vendedor> selects the concrete type. The two salesperson-only setters sit
            // between SetarBaseCalculoComissao and SetarMeta.
            return FluentFactory<ColaboradorFactory>
                    .Init()
                    .SetarPercentualComissao(vendedorDto.PercentualComissao)
                    .SetarRegiaoAtuacao(vendedorDto.RegiaoAtuacao)
                    .SetarPin(vendedorDto.Pin)
                    .SetarTipoDeComissao(vendedorDto.Comissao.Morfar())
                    .SetarBaseCalculoComissao(vendedorDto.BaseCalculoComissao)
                    .SetarCodigoInterno(vendedorDto.CodigoInterno)
                    .SetarSomenteComissaoSubsidiada(vendedorDto.SomenteComissaoSubsidiada)
                    .SetarMeta(vendedorDto.Meta.Morfar())
                    .Criar<Vendedor>();
        }
    }
}
