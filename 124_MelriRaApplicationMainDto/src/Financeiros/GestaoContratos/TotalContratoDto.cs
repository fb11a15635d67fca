/*
 * Carries contract counts by category as plain settable integers, with no check tying
 * TotalContratos to the other counts.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{
	/// <summary>
	/// KnownType admits TotalContratoDtoNull during DataContract serialization.
	/// </summary>
	[System.Runtime.Serialization.KnownType(typeof(TotalContratoDtoNull))]public class TotalContratoDto : EntityDto
	{
		    public virtual Int32 TotalContratosValido { get; set; }
		    public virtual Int32 TotalContratosVencido { get; set; }
		    public virtual Int32 TotalContratosCancelado { get; set; }
		    public virtual Int32 TotalContratosMensais { get; set; }
		    public virtual Int32 TotalContratos { get; set; }
		    public virtual Int32 TotalContratosOutros { get; set; }

		public TotalContratoDto() { }
	}
}
