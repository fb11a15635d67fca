/*
 * Converts shift entries (TurnoLancamento) between domain objects and TurnoLancamentoDto in both
 * directions. Morfar and MorfarCollection rebuild domain objects through the fluent builder,
 * taking company and user references from the caller. ProjectedAsDto and ProjetedAsCollectionDto
 * go the other way and return TurnoLancamentoDtoNull objects for null input. The reverse path
 * fills only the species of receipt for the subtypes it names.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection.Turnos
{
	    public static class TurnoLancamentoProjection
	    {
	        /// <summary>
	        /// The DTO gives only codes for species and origin, and each code is turned back into
	        /// its value object by a lookup service. Because Especie and OrigemLancamento are read
	        /// without a check, both must be present. The company and user come from the
	        /// parameters, so a DTO cannot set them. Id, Ativo and Versao are carried over so that
	        /// the rebuilt entity keeps its identity and version. Criar runs only after every
	        /// setter.
	        /// </summary>
	        public static TurnoLancamento Morfar(this TurnoLancamentoDto turnoLancamentoDto, ObjectId empresaReferencia,
	            ObjectId usuarioReferencia)
	        {
	            // A DTO of the null-object type does not become an entity here; it yields null
	            // instead.
	            if (turnoLancamentoDto.Is<TurnoLancamentoDtoNull>())
	            {
	                return null;
	            }
	
	            return FluentFactory<TurnoLancamentoBuilder>.Init()
	                .SetarDataHora(turnoLancamentoDto.DataHora)
	                .SetarEspecieRecebimento(EspecieRecebimentoValueObjectService.ObterEspecieRecebimentoPorCodigo(turnoLancamentoDto.Especie.Codigo))
	                .SetarOrigemLancamento(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(turnoLancamentoDto.OrigemLancamento.Codigo))
	                .SetarValor(turnoLancamentoDto.Valor)
	                .SetarObservacao(turnoLancamentoDto.Observacao)
	                .SetarOrigemReferencia(turnoLancamentoDto.OrigemReferencia)
	                .SetarEmpresaReferencia(empresaReferencia)
	                .SetarUsuarioReferencia(usuarioReferencia)
	                .SetarId(turnoLancamentoDto.Id)
	                .SetarAtivo(turnoLancamentoDto.Ativo)
	                .SetarVersao(turnoLancamentoDto.Versao)
	                .Criar();
	        }
	
	        public static IEnumerable<TurnoLancamento> MorfarCollection(this IEnumerable<TurnoLancamentoDto> turnoMovimentacoesDto,
	            ObjectId empresaReferencia, ObjectId usuarioReferencia)
	        {
	            var turnoMovimentacoesDtoList = turnoMovimentacoesDto.ToListEmptyWhenNull();
	
	            if (!turnoMovimentacoesDtoList.Any())
	            {
	                // This assignment compiles only because IEnumerable<T> is covariant and
	                // TurnoMovimentacao converts to TurnoLancamento by reference.
	                IEnumerable<TurnoLancamento> turnolancamento = Enumerable.Empty<TurnoMovimentacao>();
	                return turnolancamento;
	            }
	
	            // This runs lazily and passes the same company and user to every element. A
	            // null-object DTO in the input therefore becomes a null element in the output.
	            return turnoMovimentacoesDtoList.Select(x => x.Morfar(empresaReferencia, usuarioReferencia));
	        }
	
	        public static TurnoLancamentoDto ProjectedAsDto(this TurnoLancamento turnoMovimentacao)
	        {
	            if (turnoMovimentacao.IsNull())
	            {
	                return new TurnoLancamentoDtoNull();
	            }
	
	            // Id, Ativo and Versao, which Morfar reads back from a DTO, are not set in this
	            // initializer.
	            var retorno = new TurnoLancamentoDto
	            {
	                DataHora = turnoMovimentacao.DataHora,
	                OrigemLancamento = turnoMovimentacao.OrigemLancamento.ProjectedAsDto(),
	                Valor = turnoMovimentacao.Valor,
	                Observacao = turnoMovimentacao.Observacao.ToStringEmptyWhenNull(),
	                OrigemReferencia = turnoMovimentacao.OrigemReferencia.ToStringEmptyWhenDefault()
	            };
	
	            // Only these three subtypes are named, so for any other entry Especie keeps
	            // whatever value retorno was created with.
	            turnoMovimentacao.ToDo<TurnoSangria>(x => retorno.Especie = x.EspecieRecebimento.ProjectedAsDto());
	            turnoMovimentacao.ToDo<TurnoSuprimento>(x => retorno.Especie = x.EspecieRecebimento.ProjectedAsDto());
	            turnoMovimentacao.ToDo<TurnoFinanceiroQuitado>(x => retorno.Especie = x.EspecieRecebimento.ProjectedAsDto());
	
	            return retorno.ProjectedAsDto(turnoMovimentacao);
	        }
	
	        public static IEnumerable<TurnoLancamentoDto> ProjetedAsCollectionDto(this IEnumerable<TurnoLancamento> turnoMovimentacoes)
	        {
	            var turnoMovimentacoesList = turnoMovimentacoes.ToListEmptyWhenNull();
	
	            if (!turnoMovimentacoesList.Any())
	            {
	                // An empty or absent input gives an empty sequence, not a sequence holding
	                // null-object DTOs.
	                IEnumerable<TurnoLancamentoDto> retorno = Enumerable.Empty<TurnoLancamentoDtoNull>();
	                return retorno;
	            }
	
	            return turnoMovimentacoesList.Select(ProjectedAsDto);
	        }
	    }
}
