/*
 * Holds one volume sequence for VolFacade; AdicionarVolumes replaces rather than appends, and the
 * sequence is enumerated only when Criar builds the facade.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class VolFacadeFactory
    {
        private IEnumerable<IVolItemFacade> _volumes; 

        public VolFacadeFactory AdicionarVolumes(IEnumerable<IVolItemFacade> volumes)
        {
            _volumes = volumes;
            return this;
        }

        public IVolFacade Criar()
        {
            return new VolFacade(_volumes);
        }
    }
}
