/*
 * Collects the framing code and the optional taxed and non-taxed IPI facades through chained
 * setters. Criar then passes them to IPIBaseFacade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IPIFacadeFactory
    {
        /// <summary>
        /// Defaults to 0 when its setter is not called.
        /// </summary>
        private int _codigoEnquadramentoIpi;
        /// <summary>
        /// Both facade fields start null. Criar passes a null straight through, and IPIBaseFacade
        /// then leaves that sub-group null.
        /// </summary>
        private IIPITribFacade _ipiTrib;
        private IIPINTFacade _ipiNt;

        public IPIFacadeFactory SetarCodigoEnquadramentoIpi(int codigoEnquadramentoIpi)
        {
            _codigoEnquadramentoIpi = codigoEnquadramentoIpi;
            return this;
        }

        public IPIFacadeFactory SetarIpiTrib(IIPITribFacade ipiTrib)
        {
            _ipiTrib = ipiTrib;
            return this;
        }

        public IPIFacadeFactory SetarIpiNt(IIPINTFacade ipiNt)
        {
            _ipiNt = ipiNt;
            return this;
        }

        /// <summary>
        /// Each call builds a new facade from the current field values, so one factory can produce
        /// several groups.
        /// </summary>
        public IIPIFacade Criar()
        {
            return new IPIBaseFacade(_codigoEnquadramentoIpi, _ipiTrib, _ipiNt);
        }
    }
}
