/*
 * Adds the legal-entity block to an existing PessoaMobileDto, and for entities that are emitters
 * also adds EmitenteMobileDto. That DTO carries the matrix flag, the business line and payment
 * settings read from Configuracao. A null Juridica leaves the person DTO unchanged.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
	public static class JuridicaMobileProjection
	{
		public static void ProjectedAsJuridicaMobile(this Juridica juridica, PessoaMobileDto pessoaDto, Configuracao configuracao)
		{
			if (juridica.IsNull()) return;

			// The Juridica is converted with To<Emitente> and passed to the emitter projection.
			// When that yields null, the block receives an empty EmitenteMobileDto.
			pessoaDto.Juridica = new JuridicaMobileDto
			{
				NomeFantasia = juridica.NomeFantasia.ToStringEmptyWhenNull(),
				NomeResponsavel = juridica.NomeDoResponsavel.ToStringEmptyWhenNull(),
				Cnpj = juridica.Cnpj.ToStringEmptyWhenNull(),
				Emitente = EmitenteMobileProjection.ProjectedAsMobileDto(juridica.To<Emitente>(), configuracao)
			};
		}
	}

	public static class EmitenteMobileProjection
	{
		public static EmitenteMobileDto ProjectedAsMobileDto(this Emitente emitente, Configuracao configuracao)
		{
			if (emitente.IsNull()) return new EmitenteMobileDto();

			// With no configuracao, every setting becomes an empty string, or 0 for the minimum
			// credit quantity. When configuracao is present, its Geral is read without a null
			// check, and each missing individual setting falls back the same way.
			var dto = new EmitenteMobileDto
			{
				IsMatriz = emitente.Is<Matriz>(),
				RamoAtividade = Pessoas.RamoAtividadeProjection.ProjectedAsDto(emitente.RamoAtividade),
				ShipayAccessKey = configuracao?.Geral.AccessKeyShipay?.Valor.ToStringEmptyWhenNull() ?? string.Empty,
				ShipaySecretKey = configuracao?.Geral.SecretKeyShipay?.Valor.ToStringEmptyWhenNull() ?? string.Empty,
				EmailDePagar = configuracao?.Geral.EmailDePagar?.Valor.ToStringEmptyWhenNull() ?? string.Empty,
				SenhaDePagar = configuracao?.Geral.SenhaDePagar?.Valor.ToStringEmptyWhenNull() ?? string.Empty,
				TokenDePagar = configuracao?.Geral.TokenDePagar?.Valor.ToStringEmptyWhenNull() ?? string.Empty,
				QuantidadeMinimaCreditoDePagar = configuracao?.Geral.QuantidadeMinimaCreditoDePagar?.Valor ?? 0
			};

			return dto;
		}
	}
}
