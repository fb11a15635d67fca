/*
 * Read-only snapshot of a client's last sale date, credit limit, salesperson and foreign id,
 * copied from any IClienteBase at construction.
 */
using System;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class ClienteBase : IClienteBase
	{
		public ClienteBase(IClienteBase clienteBase)
		{
			Ultima_Venda = clienteBase.Ultima_Venda;
			Limite_Credito = clienteBase.Limite_Credito;
			Vendedor = clienteBase.Vendedor;
			Id_Estrangeiro = clienteBase.Id_Estrangeiro;
		}

		public DateTime Ultima_Venda { get; }
		public double Limite_Credito { get; }
		public string Vendedor { get; }
		public string Id_Estrangeiro { get; }
	}
}
