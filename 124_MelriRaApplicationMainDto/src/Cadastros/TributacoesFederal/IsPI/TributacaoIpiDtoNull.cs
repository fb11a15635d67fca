/*
 * Null-object TributacaoIpiDto: empty id and description, inactive, DateTime.MinValue inclusion
 * date and zero version. Each IPI slot builds a new IPIDtoNull on every read, so two reads never
 * return the same instance.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI
{
	public class TributacaoIpiDtoNull : TributacaoIpiDto
	{
		public override string Id => string.Empty;

		public override bool Ativo => false;

		public override DateTime DataInclusao => DateTime.MinValue;

		public override TimeSpan Versao => TimeSpan.Zero;

		public override string Descricao => string.Empty;

		public override IPIDto IPIEntrada => new IPIDtoNull();

		public override IPIDto IPISaida => new IPIDtoNull();

		public override IPIDto IPIRemessaSaida => new IPIDtoNull();


		public override IPIDto IPIRemessaEntrada => new IPIDtoNull();

	}
}
