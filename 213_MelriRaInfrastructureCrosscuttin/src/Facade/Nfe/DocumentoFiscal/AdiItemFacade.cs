/*
 * Wraps one adi object, filled once in the constructor from five values copied as given. No
 * cleaning happens here; trimming of codigoFabricante and numeroDrawback is done only in
 * AdiItemFacadeFactory.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AdiItemFacade : IAdiItemFacade
    {
        private readonly NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01.adi _adi;
        public AdiItemFacade(int numero, int sequencial, string codigoFabricante, decimal desconto,
            string numeroDrawback)
        {
            _adi = new NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01.adi
            {
                nAdicao = numero,
                nSeqAdic = sequencial,
                cFabricante = codigoFabricante,
                vDescDI = desconto,
                nDraw = numeroDrawback
            };
        }

        public TAdi Obter<TAdi>() where TAdi : class
        {
            // The as cast yields the stored adi only when TAdi is adi or a base of it, and null
            // for any other type. Callers get the same instance, so changes made through it reach
            // this facade.
            return _adi as TAdi;
        }
    }
}
