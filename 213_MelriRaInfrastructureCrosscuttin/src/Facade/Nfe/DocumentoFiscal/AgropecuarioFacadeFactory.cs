/*
 * Fluent builder that keeps an IDefensivoFacade and an IGuiaTransitoFacade and passes both to a
 * new AgropecuarioFacade on Criar. Either one may be left unset, in which case null is passed for
 * it.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class AgropecuarioFacadeFactory
    {
        private IDefensivoFacade _defensivo;
        private IGuiaTransitoFacade _guiaTransito;

        public AgropecuarioFacadeFactory SetarDefensivo(IDefensivoFacade defensivo)
        {
            _defensivo = defensivo;
            return this;
        }

        public AgropecuarioFacadeFactory SetarGuiaTransito(IGuiaTransitoFacade guiaTransito)
        {
            _guiaTransito = guiaTransito;
            return this;
        }

        public IAgropecuarioFacade Criar()
        {
            // Nothing here checks that at least one part was set, so Criar also runs with both
            // values null.
            return new AgropecuarioFacade(_defensivo, _guiaTransito);
        }
    }
}
