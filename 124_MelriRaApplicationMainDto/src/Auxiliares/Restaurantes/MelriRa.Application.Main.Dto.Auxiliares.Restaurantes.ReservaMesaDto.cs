/*
 * Holds a table reservation, plus a null-object subclass that stands for no reservation. KnownType
 * lets data-contract serialization accept that subclass wherever ReservaMesaDto is declared.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
	[System.Runtime.Serialization.KnownType(typeof (ReservaMesaDtoNull))]
	public class ReservaMesaDto : EntityBaseDto
	{
		public virtual long NumeroMesa { get; set; }
		public virtual string Pessoa { get; set; } = string.Empty;
		public virtual DateTime DataHora { get; set; } = DateTime.Now;
		public virtual DateTime DataHoraExpiracao { get; set; } = DateTime.Now;
		public virtual string Observacao { get; set; } = string.Empty;
	}

	/// <summary>
	/// Only getters are overridden, so assigned values still reach the base fields but reads return
	/// fixed zero or empty values. DataHoraExpiracao is not overridden and keeps the base default
	/// of DateTime.Now.
	/// </summary>
	public class ReservaMesaDtoNull : ReservaMesaDto
	{
		public override long NumeroMesa
		{
			get { return 0; }
		}
		public override string Pessoa
		{
			get { return string.Empty; }
		}
		public override DateTime DataHora
		{
			get { return default (DateTime); }
		}
		public override string Observacao
		{
			get { return string.Empty; }
		}
	}
}
