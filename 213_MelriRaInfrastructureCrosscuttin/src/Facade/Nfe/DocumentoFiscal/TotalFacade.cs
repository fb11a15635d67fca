/*
 * Assembles the document totals group from optional sub-facades. Each facade that is present
 * supplies its own group through Obter, and a null facade leaves that group null instead of
 * failing. The decimal total is copied into vNFTot as given, and Obter returns the Total, or null
 * for an incompatible type.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class TotalFacade : ITotalFacade
    {
        private readonly Total _total;

        public TotalFacade(ITotalICMSFacade totalIcmsFacade, ITotalISSQNFacade totalIssqnFacade, ITotalRetTribFacade totalRetTribFacade, ITotalISFacade totalIsFacade,
            ITotalIBSCBSFacade totalIbscbsFacade, decimal valorTotalComIbsCbs)
        {
            _total = new Total
            {
                ICMSTot = totalIcmsFacade?.Obter<ICMSTot>(),
                ISSQNtot = totalIssqnFacade?.Obter<ISSQNtot>(),
                RetTrib = totalRetTribFacade?.Obter<RetTrib>(),
                IBSCBSTot = totalIbscbsFacade?.Obter<IBSCBSTot>(),
                vNFTot = valorTotalComIbsCbs
            };
        }

        public TTotal Obter<TTotal>() where TTotal : class
        {
            return  _total as TTotal;
        }
    }
}
