/*
 * Wraps one II object built from four decimal values and hands it out through a generic Obter
 * accessor.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.P01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IIBaseFacade : IIIFacade
    {
        private readonly II _iI;

        public IIBaseFacade(decimal valorBaseCalculo, decimal valorDespesaAduaneira, decimal valor, decimal valorIOF)
        {
            // Built once in the constructor. Obter returns this same instance on every call.
            _iI = new II
            {
                vBC = valorBaseCalculo,
                vDespAdu = valorDespesaAduaneira,
                vII = valor,
                vIOF = valorIOF
            };
        }

        /// <summary>
        /// Uses "as", so it returns null when TII is not II or a type II converts to by reference.
        /// </summary>
        public TII Obter<TII>() where TII : class
        {
            return _iI as TII;
        }
    }
}
