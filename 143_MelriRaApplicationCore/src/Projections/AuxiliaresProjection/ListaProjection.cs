/*
 * Maps Lista configuration types to ListaDto and back, using the TipoFactory fluent builder for
 * the inbound direction.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ListaProjection
    {
        public static ListaDto ProjectedAsDto(this Lista lista)
        {
            return new ListaDto
            {
                Titulo = lista.Titulo.ToStringEmptyWhenNull(),
                Valor = lista.Valor ?? Enumerable.Empty<object>()
            };
        }

        public static Lista Morfar(this ListaDto listaDto)
        {
            // A ListaDtoNull maps to null. The as-cast also yields null if the factory does not
            // return a Lista.
            if (!listaDto.Is<ListaDtoNull>())
            {
                return FluentFactory<TipoFactory>.Init()
                    .SetarTitulo(listaDto.Titulo)
                    .SetarValor(listaDto.Valor)
                    .Criar<Lista>() as Lista;
            }

            return null;
        }
    }
}
