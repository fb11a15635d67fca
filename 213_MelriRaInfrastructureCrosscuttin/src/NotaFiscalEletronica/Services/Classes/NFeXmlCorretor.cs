/*
 * Cleans up the product data of every item in an NF-e. Bar codes whose length is not 8, 12, 13 or
 * 14 become "SEM GTIN". cBenef codes that are not 8 or 10 characters long are cleared. NCM is cut
 * down to its digits and padded or trimmed to 8. CEST values without exactly 7 digits are removed.
 * Each extension method walks InfNFe.Det on its own and changes the items in place, so the methods
 * share no state and can run in any order.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes
{
	internal static class NFeXmlCorretor
	{
		internal static void CorrigirCodigosBarraInvalidos(this NFe notaFiscal)
		{
			foreach (var item in notaFiscal.InfNFe.Det)
			{
				if (!EanValido(item.Prod.cEAN))
				{
					item.Prod.cEAN = "SEM GTIN";
				}
				
				if (!EanValido(item.Prod.cEANTrib))
				{
					item.Prod.cEANTrib = "SEM GTIN";
				}
			}
		}
		
		private static bool EanValido(string ean)
		{
			// Null, empty and the "SEM GTIN" marker all count as valid, so fields that are already
			// blank or marked are left unchanged.
			if (string.IsNullOrEmpty(ean) || ean == "SEM GTIN")
			{
				return true;
			}

			return ean.Length == 8 || ean.Length == 12 || ean.Length == 13 || ean.Length == 14;
		}

		
		internal static void CorrigircBenefInvalidos(this NFe notaFiscal)
		{
			foreach (var item in notaFiscal.InfNFe.Det)
			{
				if (!CBenefValido(item.Prod.cBenef))
				{
					item.Prod.cBenef = string.Empty;
				}

				var icmsPorEstado = item.Imposto?.ICMS;
				if (icmsPorEstado != null)
				{
					// The ?. turns a missing Icms51 into null, which CBenefValido accepts, so the
					// assignment below only runs when Icms51 exists; the same holds for Icms90.
					if (!CBenefValido(icmsPorEstado.Icms51?.cBenefRBC))
					{
						icmsPorEstado.Icms51.cBenefRBC = null;
					}
					if (!CBenefValido(icmsPorEstado.Icms90?.cBenefRBC))
					{
						icmsPorEstado.Icms90.cBenefRBC = null;
					}
				}
			}
		}
		
		private static bool CBenefValido(string cBenef)
		{
			if (string.IsNullOrEmpty(cBenef))
			{
				return true;
			}

			return cBenef.Length == 8 || cBenef.Length == 10;
		}
		
		internal static void CorrigirNcmInvalido(this NFe notaFiscal)
		{
			foreach (var item in notaFiscal.InfNFe.Det)
			{
				// When the digit count is 2 or 8, the original string is kept, punctuation
				// included. Otherwise "12345" becomes "00012345", "123456789" becomes "12345678",
				// and a null NCM or one with no digits becomes "00000000".
				var ncmApenasNumeros = new string((item.Prod.NCM?.Where(char.IsDigit).ToArray()) ?? new char[0]);

				if (ncmApenasNumeros.Length != 2 && ncmApenasNumeros.Length != 8)
				{
					item.Prod.NCM = ncmApenasNumeros.PadLeft(8, '0').Substring(0, 8);
				}
			}
		}
		
		internal static void CorrigirCestInvalido(this NFe notaFiscal)
		{
			foreach (var item in notaFiscal.InfNFe.Det)
			{
				var cest = item.Prod.CEST;
				var cestApenasNumeros = new string(cest?.Where(char.IsDigit).ToArray());

				// An empty CEST, or one with exactly 7 digits, is kept as written, punctuation
				// included. Anything else, such as "12.345.6" with only 6 digits, is set to null.
				if (string.IsNullOrEmpty(cest) || cestApenasNumeros.Length == 7)
				{
					continue;
				}

				item.Prod.CEST = null;
			}
		}
	}
}
