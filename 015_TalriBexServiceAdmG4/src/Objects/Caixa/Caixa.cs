/*
 * Plain record of one cash movement: date and time sit in separate DateTime properties, and Saldo
 * is stored as given rather than computed from Entrada and Saida.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Caixa
{
	public class Caixa
	{
		public DateTime Data { get; set; }
		public DateTime Hora { get; set; }
		public string Custo { get; set; }
		public string Conta { get; set; }
		public string Historico { get; set; }
		public string Origem { get; set; }
		public string Documento { get; set; }
		public string Tipo { get; set; }
		public Double Entrada { get; set; }
		public Double Saida { get; set; }
		public Double Saldo { get; set; }
    }
}
