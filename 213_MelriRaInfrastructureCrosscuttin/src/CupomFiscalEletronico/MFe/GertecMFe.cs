/*
 * Supplies a fixed set of test values through ISatDadosTeste, with every property returning the
 * same constant literal on each read.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.MFe
{
    public class GertecMFe : ISatDadosTeste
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
                // Unlike CareMFe and ElginMFe, the manufacturer, issuer and IE literals here are
                // all different; only the linkage code is shared.
                return "16716114000172";
            }
        }

        public string CnpjEmitente
        {
            get
            {
                return "03654119000176";
            }
        }

        public string IeEmitente
        {
            get
            {
                return "000052619494";
            }
        }
    }
}
