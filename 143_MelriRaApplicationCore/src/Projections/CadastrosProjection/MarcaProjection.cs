/*
 * Maps Marca entities to MarcaDto and back, with Descricao as the only field set directly before
 * EntityProjection.ProjectedAsDto is called. MarcaDtoNull marks a null entity, and Morfar maps it
 * back to null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Domain.Main.Aggregates;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class MarcaProjection
    {
        public static MarcaDto ProjectedAsDto(this Marca marca)
        {
            return marca.IsNull() ? (MarcaDto)new MarcaDtoNull() : (MarcaDto)EntityProjection.ProjectedAsDto(new MarcaDto { Descricao = marca.Descricao.ToStringEmptyWhenNull() }, marca);
        }

        public static IEnumerable<MarcaDto> ProjectedAsCollectionDto(this IEnumerable<Marca> marcas)
        {
            var marcaList = marcas.ToListEmptyWhenNull();
            // The list is materialized first, and Select runs ProjectedAsDto per item only when
            // enumerated. No items yields an empty List<MarcaDtoNull> rather than null.
            return marcaList.Any() ? marcaList.Select(ProjectedAsDto) : new List<MarcaDtoNull>();
        }

        public static Marca Morfar(this MarcaDto marcaDto)
        {
            // The factory receives the DTO's Descricao, Ativo, Versao and Id, and Criar returns
            // the built Marca.
            if (!marcaDto.Is<MarcaDtoNull>()) return FluentFactory<MarcaFactory>.Init().SetarDescricao(marcaDto.Descricao).SetarAtivo(marcaDto.Ativo).SetarVersao(marcaDto.Versao).SetarId(marcaDto.Id).Criar();
            return null;
        }
    }
}
