/*
 * Holds an IS total, built once as an ISTot whose vIS comes from the constructor argument, and
 * returns that same object from Obter.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalISFacade : ITotalISFacade
    {
        private readonly ISTot _isTot;

        public TotalISFacade(decimal valorIs)
        {
            _isTot = new ISTot
            {
                vIS = valorIs
            };
        }

        public TISTot Obter<TISTot>() where TISTot : class
        {
            // The as cast returns null for an unrelated type.
            return _isTot as TISTot;
        }
    }
}
