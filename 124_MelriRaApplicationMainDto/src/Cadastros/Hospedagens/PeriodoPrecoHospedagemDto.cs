/*
 * Holds a price for one date of a lodging period, plus a null-object subtype whose getters always
 * read DateTime.MinValue and zero, whatever is assigned.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Hospedagens
{
	[KnownType(typeof(PeriodoPrecoHospedagemDtoNull))]
	public class PeriodoPrecoHospedagemDto : EntityDto
	{
		public virtual DateTime Data { get; set; } = DateTime.MinValue;

		public virtual decimal Valor { get; set; }
	}

	public class PeriodoPrecoHospedagemDtoNull : PeriodoPrecoHospedagemDto
	{
		public override DateTime Data => DateTime.MinValue;
		public override decimal Valor => decimal.Zero;
	}
}
