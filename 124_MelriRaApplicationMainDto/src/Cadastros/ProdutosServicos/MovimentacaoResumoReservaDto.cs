/*
 * Summary of one reserving movement: number, type, person, issue time, quantity and item total.
 * Pessoa starts as a PessoaDtoNull, not null.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
	[KnownType(typeof(MovimentacaoResumoReservaDtoNull))]
	public class MovimentacaoResumoReservaDto
	{
		public virtual long Numero { get; set; }
		public virtual string Tipo { get; set; } = string.Empty;
		public virtual PessoaDto Pessoa { get; set; } = new PessoaDtoNull();
		/// <summary>
		/// Read from the local clock when the instance is built, unlike the Null variant, which
		/// reports DateTime.MinValue.
		/// </summary>
		public virtual DateTime DataHoraEmissao { get; set; } = DateTime.Now;
		public virtual decimal Quantidade { get; set; } = 0;
		public virtual decimal TotalItem { get; set; } = 0;
	}
}
