/*
 * Maps authorization records between the domain Autorizacao and AutorizacaoDto, both singly and as
 * collections. ProjectedAsDto turns a missing record into AutorizacaoDtoNull, and Morfar turns
 * that type back into null.
 */
namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
	using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
	using MelriRa.Infrastructure.Crosscutting;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class AutorizacaoProjection
	{
		public static AutorizacaoDto ProjectedAsDto(this Autorizacao autorizacao)
		{
			// Returns an AutorizacaoDtoNull object instead of null, so callers get something they
			// can read; Morfar reverses this.
			if (HelperObject.IsNull(autorizacao))
			{
				return new AutorizacaoDtoNull();
			}

			// A null NomeUsuario becomes an empty string. Otherwise the name is lowercased and
			// then passed to HelperString.PrimeiraLetraMaiuscula, and an empty string also
			// replaces any null the helpers return.
			var dto = new AutorizacaoDto
			{
				Direito = autorizacao.Direito.ProjectedAsDto(),
				NomeUsuario = autorizacao.NomeUsuario == null
					? string.Empty
					: HelperString.ToStringEmptyWhenNull(HelperString.PrimeiraLetraMaiuscula(autorizacao.NomeUsuario.ToLower())) ?? string.Empty,
				Data = autorizacao.Data
			};

			return dto;
		}

		public static IEnumerable<AutorizacaoDto> ProjectedAsCollectionDto(this IEnumerable<Autorizacao> autorizacoes)
		{
			var view = HelperIEnumerable.ToListEmptyWhenNull(autorizacoes);

			if (view.Any())
			{
				// Null elements are not dropped; ProjectedAsDto handles them, so they come back as
				// AutorizacaoDtoNull entries.
				var dto = view.Select(ProjectedAsDto).ToList();

				return dto;
			}

			return Enumerable.Empty<AutorizacaoDto>();
		}

		public static Autorizacao Morfar(this AutorizacaoDto autorizacaoDto)
		{
			if (HelperObject.Is<AutorizacaoDtoNull>(autorizacaoDto))
			{
				return null;
			}

			var autorizacao = FluentFactory<AutorizacaoFactory>.Init()
				.SetarDireito(autorizacaoDto.Direito.Morfar())
				.SetarNomeUsuario(autorizacaoDto.NomeUsuario)
				.SetarData(autorizacaoDto.Data)
				.Criar();

			return autorizacao;
		}

		public static IEnumerable<Autorizacao> MorfarCollection(this IEnumerable<AutorizacaoDto> autorizacoesDto)
		{
			var view = HelperIEnumerable.ToListEmptyWhenNull(autorizacoesDto);

			if (view.Any())
			{
				// This returns the Select over the original sequence without ToList, so Morfar
				// runs again each time the result is enumerated.
				var autorizacoes = autorizacoesDto
					.Select(Morfar);

				return autorizacoes;
			}

			return Enumerable.Empty<Autorizacao>();
		}
	}
}
