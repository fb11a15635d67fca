/*
 * Carries a box's description, used as its text, plus a null-object subclass registered as a known
 * type so serializers accept it wherever a BoxDto is expected.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Boxes
{
	[KnownType(typeof(BoxDtoNull))]
	public class BoxDto : EntityDto
	{

		public virtual string Descricao { get; set; } = string.Empty;
		public override string ToText => Descricao;
	}

	public class BoxDtoNull : BoxDto
	{
		/// <summary>
		/// Only the getter is overridden, so the inherited setter still accepts a value, but reads
		/// always return empty.
		/// </summary>
		public override string Descricao => string.Empty;
		public override string Id => string.Empty;
		public override bool Ativo => false;
		public override DateTime DataInclusao => DateTime.MinValue;
		public override TimeSpan Versao => TimeSpan.Zero;
	}
}
