/*
 * Reduces a TipoFator to a flag that is true for Multiplica and false for every other value.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Enums.FatoresConversao;

namespace TalriBex.Framework.Projections.FatoresConversao
{
	public static class TipoFatorConversaoProjection
	{
		public static bool Morfar(this TipoFator tipoFator)
		{
			return tipoFator == TipoFator.Multiplica ? true : false;
		}
	}
}
