/*
 * Salesperson snapshot: the collaborator fields copied by ColaboradorBase plus an internal integer
 * code.
 */
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class VendedorBase : ColaboradorBase, IVendedorBase
	{
		public VendedorBase(IVendedorBase colaboradorBase) : base(colaboradorBase)
		{
			CodigoInterno = colaboradorBase.CodigoInterno;
		}

		public int CodigoInterno { get; }
	}
}
