/*
 * Supplies a fixed set of test values through ISatDadosTeste, with every property returning the
 * same constant literal on each read.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class CareMFe : ISatDadosTeste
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
                // This is the only value that differs from ElginMFe; the other three literals are
                // the same in both classes.
                return "30832338000170";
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
