/*
 * Assembles one Imposto object from a total-tax value and the facades for the individual tax
 * groups. It then exposes that object through Obter.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.M01;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ImpostoBaseFacade : IImpostoFacade
    {
        private readonly Imposto _imposto;
        /// <summary>
        /// Each facade argument may be null.
        /// </summary>
        public ImpostoBaseFacade(decimal valor, 
            IISSQNFacade iSSQNBaseFacade, 
            IICMSFacade iICMSBaseFacade,
            IICMSUFDestFacade iICMSUFDestBaseFacade, 
            IIPIFacade iIPIBaseFacade,
            IIIFacade iIIBaseFacade, 
            IPISFacade iPISBaseFacade, 
            ICOFINSFacade iCOFINSBaseFacade, 
            IPISSTFacade iPISSTBaseFacade,
            ICOFINSSTFacade iCOFINSSTBaseFacade, 
            IISFacade iISFacade, 
            IIBSCBSFacade iIBSCBSBaseFacade,
            IgEstornoCredFacade igEstornoCredFacade)
        {
            // Each group below is read from its facade with a null-conditional call. A null facade
            // leaves that group null instead of throwing. A facade whose Obter cannot produce the
            // requested type also yields null, because the facades' Obter uses "as". The Imposto
            // is built once here. Obter then returns that same instance.
            _imposto = new Imposto
            {
                vTotTrib = valor,
                ISSQN = iSSQNBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.U01.ISSQN>(),
                ICMS = iICMSBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMS>(),
                ICMSUFDest = iICMSUFDestBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.N01.ICMSUFDest>(),
                IPI = iIPIBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.O01.IPI>(),
                II = iIIBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.P01.II>(),
                PIS = iPISBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01.PIS>(),
                COFINS = iCOFINSBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.S01.COFINS>(),
                PISST = iPISSTBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.R01.PISST>(),
                COFINSST = iCOFINSSTBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.T01.COFINSST>(),
                IBSCBS = iIBSCBSBaseFacade?.Obter<Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB.IBSCBS>()
            };
        }

        /// <summary>
        /// Returns null when TImposto is not compatible with Imposto.
        /// </summary>
        public TImposto Obter<TImposto>() where TImposto : class
        {
            return _imposto as TImposto;
        }
    }
}
