/*
 * Links a seller Pessoa to a client Pessoa with an inclusion time and an active flag.
 */
using System;

namespace TalriBex.ServiceG5.Objects.Pessoas
{
	public class RelacaoVendedorCliente
	{
		public int Id { get; set; }
		public Pessoa Vendedor { get; set; }
		public Pessoa Cliente { get; set; }
		public DateTime DataInclusao { get; set; }
		public bool Ativo { get; set; }
	}
}
