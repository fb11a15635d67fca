/*
 * Assembles the PIS group from up to four sub-group facades. At construction it pulls each
 * sub-group out through that facade's Obter<T>, and it exposes the finished group through its own
 * Obter<T>.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Q01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PISBaseFacade : IPISFacade
    {
        private readonly PIS _pIS;

        public PISBaseFacade(IPISAliqFacade iPISAliqBaseFacade, IPISQtdeFacade iPISQtdeBaseFacade, IPISNTFacade iPISNTBaseFacade, IPISOutrFacade iPISOutrBaseFacade)
        {
            // A null facade leaves its sub-group null through `?.`. Nothing here checks how many
            // of the four are filled, so several or none may be set at once.
            _pIS = new PIS
            {
                PISAliq = iPISAliqBaseFacade?.Obter<PISAliq>(),
                PISQtde = iPISQtdeBaseFacade?.Obter<PISQtde>(),
                PISNT = iPISNTBaseFacade?.Obter<PISNT>(),
                PISOutr = iPISOutrBaseFacade?.Obter<PISOutr>(),
            };
        }

        public TPIS Obter<TPIS>() where TPIS : class
        {
            return _pIS as TPIS;
        }
    }
}
