/*
 * Read-only file names, replacement character and validity flag passed to IEcf file-generation
 * methods.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces
{
	public interface IEcfArquivoMemoria
	{
		string CaractereSubstituir { get; }
		string NomeArquivo { get; }
		string NomeArquivoBinario { get; }
		bool Valido { get; }
	}
}
