/*
 * Exposes a built object through Versao. The out modifier makes T covariant, so a factory of a
 * derived type can be used where one of a base type is expected.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;


namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces
{
	public interface ISpedFiscalFactory<out T>
	{
        T Versao { get; }
	}
}
