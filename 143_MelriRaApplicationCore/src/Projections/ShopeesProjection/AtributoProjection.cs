using MelriRa.Application.Main.Dto.Shopees;
using MelriRa.Domain.Main.Aggregates.ShopeesAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ShopeesProjection
{
    public static class AtributoProjection
    {
        public static AtributoDto ProjectedAsDto(this Atributo atributo)
        {
            AtributoDto dto = null;

            // Unlike the two list blocks, this block has no IsExactlyObject guard; because those
            // blocks run afterwards, a list DTO they build replaces anything assigned here.
            atributo.ToDo<AtributoTexto>(texto =>
            {
                dto = new AtributoTextoDto()
                {
                    Id = texto.ValueId.ToStringEmptyWhenNull(),
                    Valor = texto.Valor.ToStringEmptyWhenNull(),
                    Unidade = texto.Unidade.ToStringEmptyWhenNull(),
                    Titulo = texto.Titulo.ToStringEmptyWhenNull()
                };
            });

            if (atributo.IsExactlyObject<AtributoLista>())
            {
                atributo.ToDo<AtributoLista>(lista =>
                {
                    dto = new AtributoListaDto()
                    {
                        Id = lista.ValueId.ToStringEmptyWhenNull(),
                        Titulo = lista.Titulo.ToStringEmptyWhenNull(),
                        Opcoes = OpcaoAtributoProjection.ProjectedAsCollectionDto(lista.Opcoes),
                        OpcaoSelecionada = OpcaoAtributoProjection.ProjectedAsDto(lista.Selecionado),
                    };
                });
            }

            if (atributo.IsExactlyObject<AtributoListaSelecionavel>())
            {
                atributo.ToDo<AtributoListaSelecionavel>(lista =>
                {
                    dto = new AtributoListaSelecionavelDto()
                    {
                        Id = lista.ValueId.ToStringEmptyWhenNull(),
                        Titulo = lista.Titulo.ToStringEmptyWhenNull(),
                        Opcoes = OpcaoAtributoProjection.ProjectedAsCollectionDto(lista.Opcoes),
                        OpcoesSelecionadas = OpcaoAtributoProjection.ProjectedAsCollectionDto(lista.OpcoesSelecionadas),
                    };
                });
            }

            // dto stays null when no block assigns it, and that null is returned as is, so
            // ProjectedAsCollection can yield null elements.
            return dto;
        }

        public static IEnumerable<AtributoDto> ProjectedAsCollection(this IEnumerable<Atributo> atributos)
        {
            var atributosCollection = atributos.ToListEmptyWhenNull();

            if (!atributosCollection.Any()) return Enumerable.Empty<AtributoDto>();

            return atributosCollection.Select(ProjectedAsDto);
        }

        public static Atributo Morfar(this AtributoDto dto)
        {
            // Titulo and Id (stored as ValueId) are set before any variant-specific setter,
            // whatever the DTO's type.
            var factory =
                FluentFactory<AtributoFactory>
                .Init()
                .SetarTitulo(dto.Titulo)
                .SetarValueId(dto.Id);

            dto.ToDo<AtributoTextoDto>(texto =>
            {
                // Each chained result is written back to the captured factory, so later blocks and
                // the final Criar build on it; each variant also sets its own Is* flag.
                factory =
                    factory
                    .SetarValor(texto.Valor)
                    .SetarIsTexto(true);
            });

            dto.ToDo<AtributoListaDto>(lista =>
            {
                factory =
                    factory
                    .SetarOpcoes(OpcaoAtributoProjection.MorfarCollection(lista.Opcoes))
                    .SetarOpcaoSelecionada(OpcaoAtributoProjection.Morfar(lista.OpcaoSelecionada))
                    .SetarIsLista(true);
            });

            dto.ToDo<AtributoListaSelecionavelDto>(lista =>
            {
                factory =
                    factory
                    .SetarOpcoes(OpcaoAtributoProjection.MorfarCollection(lista.Opcoes))
                    .SetarOpcoesSelecionadas(OpcaoAtributoProjection.MorfarCollection(lista.OpcoesSelecionadas))
                    .SetarIsListaSelecionavel(true);
            });

            return
                factory
                .Criar();
        }

        /// <summary>
        /// An empty list short-circuits to Enumerable.Empty; otherwise Morfar runs per element only
        /// when the result is enumerated.
        /// </summary>
        public static IEnumerable<Atributo> MorfarCollection(this IEnumerable<AtributoDto> dtos)
        {
            var datosCollection = dtos.ToListEmptyWhenNull();

            if (!datosCollection.Any()) return Enumerable.Empty<Atributo>();

            return datosCollection.Select(Morfar);
        }
    }
}
