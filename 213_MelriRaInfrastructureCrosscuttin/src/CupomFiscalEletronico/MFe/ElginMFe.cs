/*
 * Supplies a fixed set of test values through ISatDadosTeste, with every property returning the
 * same constant literal on each read.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class ElginMFe : ISatDadosTeste
    {
        public string SignAc
        {
            get
            {
                return "CODIGO DE VINCULACAO AC DO MFE-CFE";
            }
        }

        public string CnpjFabricante
        {
            get
            {
                return "10615281000140";
            }
        }

        public string CnpjEmitente
        {
            get
            {
                // This issuer value is the only one that differs from CareMFe; the linkage code,
                // manufacturer and IE literals are the same in both.
                return "14200166000166";
            }
        }

        public string IeEmitente
        {
            get
            {
                return "1234567890";
            }
        }
    }
}
