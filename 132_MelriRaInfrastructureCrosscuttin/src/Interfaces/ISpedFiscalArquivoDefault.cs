/*
 * Describes a complete fiscal file as ten settable block properties: 0, B, C, D, E, G, H, K, 1 and
 * 9, added on top of IArquivoDefault. Each block is its own interface type, so the file object
 * only holds references and leaves record creation to the blocks. Because every property has a
 * setter, an implementation can swap in a versioned block such as Bloco0Versao011.
 */
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoD;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoG;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoH;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces
{
	/// <summary>
	/// Any property may be null until assigned, since the interface itself builds nothing.
	/// </summary>
	public interface ISpedFiscalArquivoDefault : IArquivoDefault
	{
		IBloco0 Bloco0 { get; set; }

		IBlocoB BlocoB { get; set; }

		IBlocoC BlocoC { get; set; }

		IBlocoD BlocoD { get; set; }

		IBlocoE BlocoE { get; set; }

		IBlocoG BlocoG { get; set; }

		IBlocoH BlocoH { get; set; }

		IBlocoK BlocoK { get; set; }

	    IBloco1 Bloco1 { get; set; }

        IBloco9 Bloco9 { get; set; }
	}
}
