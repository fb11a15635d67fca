/*
 * Read-only copy of an accountant's CRC and its UF, taken from any IContabilistaBase at
 * construction.
 */
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas.Base
{
	public class ContabilistaBase : IContabilistaBase
	{
		public ContabilistaBase(IContabilistaBase contabilistaBase)
		{
			Crc = contabilistaBase.Crc;
			UfCrc = contabilistaBase.UfCrc;
		}

		public string Crc { get; }
		public string UfCrc { get; }
	}
}
