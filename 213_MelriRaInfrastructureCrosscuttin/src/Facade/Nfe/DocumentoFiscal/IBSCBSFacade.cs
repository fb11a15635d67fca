/*
 * Builds an IBSCBS group in the constructor from two integer codes, a boolean and seven optional
 * sub-group facades, each asked via Obter for its own group type. Any facade passed as null leaves
 * that sub-group null through ?., so callers supply only the groups that apply. Obter returns the
 * stored instance cast with as.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IBSCBSFacade : IIBSCBSFacade
    {

        private readonly IBSCBS _ibsCbs;

        public IBSCBSFacade(int codigoSituacaoTributaria, int codigoClassificacaoTributaria, bool indicadorDeDoacao, IgIBSCBSFacade igIBSCBSFacade, IgIBSCBSMonoFacade igIBSCBSMonoFacade, IgTransfCredFacade igTransfCredFacade, IgAjusteCompetFacade igAjusteCompetFacade, IgEstornoCredFacade igEstornoCredFacade, IgCredPresOperFacade igCredPresOperFacade, IgCredPresIBSZFMFacade igCredPresIBSZFMFacade)
        {

            _ibsCbs = new IBSCBS
            {

                CST = codigoSituacaoTributaria,

                cClassTrib = codigoClassificacaoTributaria,

                IndicadorDeDoacao = indicadorDeDoacao,

                gIBSCBS = igIBSCBSFacade?.Obter<gIBSCBS>(),

                gIBSCBSMono = igIBSCBSMonoFacade?.Obter<gIBSCBSMono>(),

                gTransfCred = igTransfCredFacade?.Obter<gTransfCred>(),

                gAjusteCompet = igAjusteCompetFacade?.Obter<gAjusteCompet>(),

                gEstornoCred = igEstornoCredFacade?.Obter<gEstornoCred>(),

                gCredPresOper = igCredPresOperFacade?.Obter<gCredPresOper>(),

                gCredPresIBSZFM = igCredPresIBSZFMFacade?.Obter<gCredPresIBSZFM>()

            };

        }

        /// <summary>
        /// No emptiness check is made here, unlike in AgropecuarioFacade: the group is returned
        /// even when every sub-group is null.
        /// </summary>
        public TIBSCBS Obter<TIBSCBS>() where TIBSCBS : class
        {

            return _ibsCbs as TIBSCBS;

        }
    }
}
