/*
 * Chained builder that collects the item's tax amount and up to twelve optional tax-group facades,
 * then hands them all to ImpostoBaseFacade in one call on Criar. Groups can be set in any order.
 * Each setter replaces its field, so calling it twice keeps only the last facade, and groups never
 * set remain null.
 */
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ImpostoFacadeFactory
    {
        /// <summary>
        /// Stays 0 when SetarValor is not called.
        /// </summary>
        private decimal _valor;
        /// <summary>
        /// Every group field starts explicitly null. Criar passes any null through unchanged,
        /// leaving the handling of an absent group to ImpostoBaseFacade.
        /// </summary>
        private IISSQNFacade _iSSQN = null;
        private IICMSFacade _ICMS = null;
        private IICMSUFDestFacade _ICMSUFDest = null;
        private IIPIFacade _IPI = null;
        private IIIFacade _II = null;
        private IPISFacade _PIS = null;
        private ICOFINSFacade _COFINS = null;
        private IPISSTFacade _PISST = null;
        private ICOFINSSTFacade _COFINSST = null;
        private IISFacade _IS = null;
        private IIBSCBSFacade _IBSCBS = null;
        private IgEstornoCredFacade _igEstornoCredFacade = null;

        public ImpostoFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public ImpostoFacadeFactory SetarIssqn(IISSQNFacade issqn)
        {
            _iSSQN = issqn;
            return this;
        }

        public ImpostoFacadeFactory SetarICMS(IICMSFacade iCMS)
        {
            _ICMS = iCMS;
            return this;
        }

        public ImpostoFacadeFactory SetarICMSUFDest(IICMSUFDestFacade iCMSUFDest)
        {
            _ICMSUFDest = iCMSUFDest;
            return this;
        }

        public ImpostoFacadeFactory SetarIpi(IIPIFacade ipi)
        {
            _IPI = ipi;
            return this;
        }

        public ImpostoFacadeFactory SetarII(IIIFacade iI)
        {
            _II = iI;
            return this;
        }

        public ImpostoFacadeFactory SetarPis(IPISFacade pis)
        {
            _PIS = pis;
            return this;
        }

        public ImpostoFacadeFactory SetarCofins(ICOFINSFacade cofins)
        {
            _COFINS = cofins;
            return this;
        }

        public ImpostoFacadeFactory SetarPisSt(IPISSTFacade pisSt)
        {
            _PISST = pisSt;
            return this;
        }

        public ImpostoFacadeFactory SetarCofinsSt(ICOFINSSTFacade cofinsSt)
        {
            _COFINSST = cofinsSt;
            return this;
        }

        public ImpostoFacadeFactory SetarImpostoSeletivo(IISFacade impostoSeletivo)
        {
            _IS = impostoSeletivo;
            return this;
        }

        public ImpostoFacadeFactory SetarIbsCbs(IIBSCBSFacade ibsCbs)
        {
            _IBSCBS = ibsCbs;
            return this;
        }

        public ImpostoFacadeFactory SetargEstornoCred(IgEstornoCredFacade igEstornoCredFacade)
        {
            _igEstornoCredFacade = igEstornoCredFacade;
            return this;
        }

        /// <summary>
        /// Each call creates a new facade from the current field values, so the factory can be
        /// reused after changing only some groups.
        /// </summary>
        public IImpostoFacade Criar()
        {
            return new ImpostoBaseFacade(_valor, _iSSQN, _ICMS, _ICMSUFDest, _IPI, _II, _PIS, _COFINS, _PISST, _COFINSST, _IS, _IBSCBS, _igEstornoCredFacade);
        }
    }
}
