/*
 * Converts a sequence of observation item facades into a List<ObsCont> as soon as
 * SetarObservacoesContribuinte runs, and hands that list to a new ObsContFacade in Criar.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ObsContFacadeFactory
    {
        private List<ObsCont> _observacoesContribuinte;

        public ObsContFacadeFactory SetarObservacoesContribuinte(IEnumerable<IObsContItemFacade> observacoesContribuinte)
        {
            // Each call starts a new list, so a second call replaces rather than adds; if it is
            // never called, Criar passes null.
            _observacoesContribuinte = new List<ObsCont>();
            foreach (var observacaoContribuinte in observacoesContribuinte)
                _observacoesContribuinte.Add(observacaoContribuinte.Obter<ObsCont>());
            return this;
        }

        public IObsContFacade Criar()
        {
            return new ObsContFacade(_observacoesContribuinte);
        }
    }
}
