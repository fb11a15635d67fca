/*
 * Holds a Desconto and its TipoDesconto. ConvenioDtoNull's getters ignore assigned values and
 * always return zero with Percentual, while a plain ConvenioDto starts at zero and the enum's
 * default value.
 */
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
	public class ConvenioDtoNull : ConvenioDto
	{
		public override decimal Desconto => decimal.Zero;
		public override TipoDescontoConvenio TipoDesconto => TipoDescontoConvenio.Percentual;
	}

	[KnownType(typeof(ConvenioDtoNull))]
	public class ConvenioDto
	{
		public virtual decimal Desconto { get; set; }
		public virtual TipoDescontoConvenio TipoDesconto { get; set; }
	}
}
