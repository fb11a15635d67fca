/*
 * Turns ConferenciaEstoque records into DTOs and back. The forward projection fills the record's
 * own fields, projects the item list and then passes the DTO and the entity to a further
 * ProjectedAsDto overload. Morfar rebuilds the entity through its fluent builder and converts the
 * items with MorfarCollection.
 */
using MelriRa.Infrastructure.Crosscutting;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ConferenciaEstoqueProjection
    {
        /// <summary>
        /// There is no null guard, so a null conferencia throws when Descricao is read.
        /// </summary>
        public static ConferenciaEstoqueDto ProjectedAsDto(this ConferenciaEstoque conferencia)
        {
            // The chained ProjectedAsDto(conferencia) receives the entity too. A result that is
            // not a ConferenciaEstoqueDto makes the direct cast throw. Id, Ativo and Versao, which
            // Morfar reads back, are not assigned in this initializer.
            return (ConferenciaEstoqueDto)new ConferenciaEstoqueDto
            {
                Descricao = conferencia.Descricao.ToStringEmptyWhenNull(),
                UsuarioReferencia = conferencia.UsuarioReferencia.ToStringEmptyWhenDefault(),
                DataConferencia = conferencia.DataHoraConferencia,
                Usuario = conferencia.UsuarioNome,
                Itens = conferencia.Itens.ProjectedAsCollectionDto(),
                EmpresaReferencia = conferencia.EmpresaReferencia.ToString()
            }
            .ProjectedAsDto(conferencia);
        }

        public static IEnumerable<ConferenciaEstoqueDto> ProjectedAsCollectionDto(this IEnumerable<ConferenciaEstoque> conferencias)
        {
            var lista = conferencias.ToListEmptyWhenNull();

            // Empty input returns Enumerable.Empty; otherwise the result is a lazy Select, not a
            // list.
            if (!lista.Any())
            {
                return Enumerable.Empty<ConferenciaEstoqueDto>();
            }

            return lista.Select(ProjectedAsDto);
        }

        /// <summary>
        /// DataConferencia goes back to ComDataHoraConferencia and Usuario to ComUsuario, the
        /// reverse of the forward mapping from DataHoraConferencia and UsuarioNome.
        /// </summary>
        public static ConferenciaEstoque Morfar(this ConferenciaEstoqueDto dto)
        {
            return ConferenciaEstoque
               .Criar()
               .ComId(dto.Id)
               .ComDescricao(dto.Descricao)
               .ComEmpresaReferencia(dto.EmpresaReferencia)
               .ComUsuarioReferencia(dto.UsuarioReferencia)
               .ComUsuario(dto.Usuario)
               .ComAtivo(dto.Ativo)
               .ComVersao(dto.Versao)
               .ComDataHoraConferencia(dto.DataConferencia)
               .ComItens(dto.Itens.MorfarCollection())
               .Build();
        }
    }
}
