/*
 * Wraps the given number and three decimal amounts in a Fat and exposes it through a generic
 * accessor.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class FatFacade : IFatFacade
    {
        private readonly Fat _fat;

        /// <summary>
        /// Values are stored as given. Nothing derives vLiq from vOrig and vDesc, so the caller
        /// supplies all three, for example 100, 10 and 90.
        /// </summary>
        public FatFacade(string numero, decimal valorBruto, decimal desconto, decimal valorLiquido)
        {
            _fat = new Fat
            {
                nFat = numero,
                vOrig= valorBruto,
                vDesc  = desconto,
                vLiq = valorLiquido
            };
        }

        public TFat Obter<TFat>() where TFat : class => _fat as TFat;
    }
}
