/*
 * Summarises one open table account: its number, running total and opening time.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.Restaurantes
{
	public class MesaContaAbertaDto
	{
		public long NumeroMesaConta { get; set; }
		public decimal Total { get; set; }
		public DateTime DataHoraAbertura { get; set; }
	}
}
