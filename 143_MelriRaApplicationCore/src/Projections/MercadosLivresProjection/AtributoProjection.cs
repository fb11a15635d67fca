using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.MercadosLivres;
using MelriRa.Domain.Main.Aggregates.MercadosLivresAgg;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MercadosLivresProjection
{
    public static class AtributoProjection
    {
        public static AtributoDto ProjectedAsDto(this Atributo atributo)
        {
            // Stays null if none of the callbacks below assigns it, and null is then returned.
            // Each later assignment replaces an earlier one, so the order of the checks decides
            // the result when more than one callback runs.
            AtributoDto dto = null;

            atributo.ToDo<AtributoTexto>(texto => dto = new AtributoTextoDto
            {
                Id = texto.ValueId.ToStringEmptyWhenNull(),
                Valor = texto.Valor.ToStringEmptyWhenNull(),
                Titulo = texto.Titulo.ToStringEmptyWhenNull()
            });

            atributo.ToDo<AtributoInteiro>(numerico => dto = new AtributoInteiroDto
            {
                Id = numerico.ValueId.ToStringEmptyWhenNull(),
                Valor = numerico.Valor,
                Titulo = numerico.Titulo.ToStringEmptyWhenNull()
            });

            atributo.ToDo<AtributoBoleano>(boleano => dto = new AtributoBoleanoDto
            {
                Id = boleano.ValueId.ToStringEmptyWhenNull(),
                Valor = boleano.Valor,
                Titulo = boleano.Titulo.ToStringEmptyWhenNull()
            });

            // The unit and list branches additionally require IsExactlyObject, a condition the
            // text, integer and boolean branches do not have.
            if (atributo.IsExactlyObject<AtributoUnidade>())
            {
                atributo.ToDo<AtributoUnidade>(unidade => dto = new AtributoUnidadeDto
                {
                    Id = unidade.ValueId.ToStringEmptyWhenNull(),
                    Valor = unidade.Valor,
                    Titulo = unidade.Titulo.ToStringEmptyWhenNull(),
                    Opcoes = unidade.Opcoes.ProjectedAsCollectionDto(),
                    OpcaoSelecionada = unidade.Selecionado.ProjectedAsDto()
                });
            }


            // AtributoListaDto gets no Valor; its chosen value is carried only through
            // OpcaoSelecionada.
            if (atributo.IsExactlyObject<AtributoLista>())
            {
                atributo.ToDo<AtributoLista>(lista => dto = new AtributoListaDto
                {
                    Id = lista.ValueId.ToStringEmptyWhenNull(),
                    Titulo = lista.Titulo.ToStringEmptyWhenNull(),
                    Opcoes = lista.Opcoes.ProjectedAsCollectionDto(),
                    OpcaoSelecionada = lista.Selecionado.ProjectedAsDto()
                });
            }

            return dto;
        }

        /// <summary>
        /// Returns a deferred Select, so ProjectedAsDto runs again on every enumeration; an input
        /// with no elements gives an empty sequence.
        /// </summary>
        public static IEnumerable<AtributoDto> ProjectedAsCollection(this IEnumerable<Atributo> atributos)
        {
            var listAtributos = atributos.ToListEmptyWhenNull();

            return listAtributos.Any()
                ? listAtributos.Select(ProjectedAsDto)
                : Enumerable.Empty<AtributoDto>();
        }

        public static Atributo Morfar(this AtributoDto dto)
        {
            // Titulo and Id, which is stored as ValueId, are set for every kind before the subtype
            // callbacks add their own fields.
            var factory = FluentFactory<AtributoFactory>.Init()
                .SetarTitulo(dto.Titulo)
                .SetarValueId(dto.Id);

            // Each callback reassigns factory with the chain's return value, so the setters
            // accumulate on the instance that Criar later builds from. The SetarIs flag records
            // which kind was received.
            dto.ToDo<AtributoTextoDto>(texto => factory = factory
                .SetarValor(texto.Valor)
                .SetarIsTexto(true));

            dto.ToDo<AtributoInteiroDto>(numerico => factory = factory
                .SetarValor(numerico.Valor)
                .SetarIsNumerico(true));

            dto.ToDo<AtributoBoleanoDto>(boleano => factory = factory
                .SetarValor(boleano.Valor)
                .SetarIsBoleano(true));

            dto.ToDo<AtributoListaDto>(lista => factory = factory
                .SetarOpcoes(lista.Opcoes.MorfarCollection())
                .SetarOpcaoSelecionada(lista.OpcaoSelecionada.Morfar())
                .SetarIsLista(true));

            // A unit DTO sets the options, the selected option and Valor together with the unit
            // flag, combining what the list and value kinds set.
            dto.ToDo<AtributoUnidadeDto>(unidade => factory = factory
                .SetarOpcoes(unidade.Opcoes.MorfarCollection())
                .SetarOpcaoSelecionada(unidade.OpcaoSelecionada.Morfar())
                .SetarValor(unidade.Valor)
                .SetarIsUnidade(true));

            return factory.Criar();
        }

        /// <summary>
        /// Mirrors ProjectedAsCollection: Morfar runs per item, deferred until enumeration, and an
        /// input with no elements gives an empty sequence.
        /// </summary>
        public static IEnumerable<Atributo> MorfarCollection(this IEnumerable<AtributoDto> dtos)
        {
            var listAtributoDto = dtos.ToListEmptyWhenNull();

            return listAtributoDto.Any()
                ? listAtributoDto.Select(Morfar)
                : Enumerable.Empty<Atributo>();
        }
    }
}
