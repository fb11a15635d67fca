/*
 * Read-only snapshot of a collaborator's settlement, region, commission rate and commission base,
 * copied from any IColaboradorBase at construction; VendedorBase extends it.
 */
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class ColaboradorBase : IColaboradorBase
	{
		public ColaboradorBase(IColaboradorBase colaboradorBase)
		{
			Acerto = colaboradorBase.Acerto;
			Regiao = colaboradorBase.Regiao;
			Comissao = colaboradorBase.Comissao;
			BaseCalculoComissao = colaboradorBase.BaseCalculoComissao;
		}

		public string Acerto { get; }
		public string Regiao { get; }
		public double Comissao { get; }
		public TipoBaseCalculoComissao BaseCalculoComissao { get; }
	}
}
