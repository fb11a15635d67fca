/*
 * Collects the item groups from a sequence of item facades into a list of Det and wraps that list
 * in a DetBaseFacade.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.H01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DetFacadeFactory
    {
        private List<Det> _itens;

        public DetFacadeFactory SetarItens(IEnumerable<IDetItemFacade> lista)
        {
            // Creates a new list on each call, so a second SetarItens replaces the items rather
            // than appending, and facades already built keep their earlier list.
            _itens = new List<Det>();
            foreach (var it in lista.ToListEmptyWhenNull())
            {
                _itens.Add(it.Obter<Det>());
            }

            return this;
        }

        /// <summary>
        /// If SetarItens was never called, _itens is null and the resulting facade's Obter returns
        /// null.
        /// </summary>
        public IDetFacade Criar()
        {
            return new DetBaseFacade(_itens);
        }
    }
}
