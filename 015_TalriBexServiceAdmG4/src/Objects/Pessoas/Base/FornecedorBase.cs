/*
 * Read-only copy of a supplier's last purchase date, taken from any IFornecedorBase.
 */
using System;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class FornecedorBase : IFornecedorBase
	{
		public FornecedorBase(IFornecedorBase fornecedorBase)
		{
			Ultima_Compra = fornecedorBase.Ultima_Compra;
		}

		public DateTime Ultima_Compra { get; }
	}
}
