/*
 * Wraps the IRRF base and amount in a RetTrib built once in the constructor, copying both decimals
 * unchanged, and exposes it through Obter.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalRetTribFacade : ITotalRetTribFacade
    {
        private readonly RetTrib _retTrib;

        public TotalRetTribFacade(decimal valorBaseCalculoIrrf, decimal valorIrrf)
        {
            _retTrib = new RetTrib
            {
                vBCIRRF = valorBaseCalculoIrrf,
                vIRRF = valorIrrf
            };
        }

        public TRetTrib Obter<TRetTrib>() where TRetTrib : class
        {
            // Returns the same instance on each call; an incompatible type argument gives null.
            return _retTrib as TRetTrib;
        }
    }
}
