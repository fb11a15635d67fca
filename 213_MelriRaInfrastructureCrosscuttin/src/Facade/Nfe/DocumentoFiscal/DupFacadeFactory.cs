/*
 * Holds one sequence of duplicate item facades and hands it to a new DupFacade in Criar, which is
 * where the sequence is first enumerated.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DupFacadeFactory
    {
        private IEnumerable<IDupItemFacade> _duplicatas;

        public DupFacadeFactory AdicionarDuplicatas(IEnumerable<IDupItemFacade> duplicatas)
        {
            // Replaces any earlier sequence rather than appending to it.
            _duplicatas = duplicatas;
            return this;
        }

        public IDupFacade Criar()
        {
            return new DupFacade(_duplicatas);
        }
    }
}
