/*
 * Maps Selecao entities to SelecaoDto and back. ProjectedAsDto turns a null entity into a
 * SelecaoDtoNull placeholder, and Morfar turns that placeholder back into null, so absence
 * survives a round trip. Other values are copied field by field, and Morfar rebuilds the entity
 * through the TipoFactory fluent builder.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Ecommerces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class SelecaoProjection
    {
        public static SelecaoDto ProjectedAsDto(this Selecao selecao)
        {
            if (selecao.IsNull()) return new SelecaoDtoNull();

            return new SelecaoDto
            {
                Titulo = selecao.Titulo.ToStringEmptyWhenNull(),
                Referencia = selecao.Referencia.ToStringEmptyWhenNull(),
                DescricaoReferencia = selecao.DescricaoReferencia
            };
        }

        public static Selecao Morfar(this SelecaoDto selecaoDto)
        {
            if (selecaoDto.Is<SelecaoDtoNull>()) return null;

            // The as cast gives null instead of throwing if Criar yields some other type.
            return FluentFactory<TipoFactory>.Init()
                .SetarTitulo(selecaoDto.Titulo)
                .SetarReferencia(selecaoDto.Referencia)
                .SetarReferenciaDescricao(selecaoDto.DescricaoReferencia)
                .Criar<Selecao>() as Selecao;
        }
    }
}
