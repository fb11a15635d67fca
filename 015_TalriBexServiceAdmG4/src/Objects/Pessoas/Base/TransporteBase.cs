/*
 * Read-only copy of a vehicle plate, plate UF and ANTT registration, taken from any
 * ITransporteBase at construction.
 */
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class TransporteBase : ITransporteBase
	{
		public TransporteBase(ITransporteBase transporteBase)
		{
			Placa = transporteBase.Placa;
			Uf_Placa = transporteBase.Uf_Placa;
			Antt = transporteBase.Antt;
		}

		public string Placa { get; }
		public string Uf_Placa { get; }
		public string Antt { get; }
	}
}
