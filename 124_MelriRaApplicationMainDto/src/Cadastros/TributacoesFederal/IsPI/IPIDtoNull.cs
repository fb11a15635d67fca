/*
 * Null-object IPIDto: the inherited setters still store into the base fields, but every read
 * ignores them and returns a fresh null object.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI
{
	public class IPIDtoNull : IPIDto
	{
		public override CSTIPIDto CstIPI => new CSTIPIDtoNull();

		public override CodigoEnquadramentoIPIDto CodigoEnquadramentoIPI => new CodigoEnquadramentoIPIDtoNull();

	}
}
