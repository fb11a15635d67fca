/*
 * Copies the given origComb items into a private list in the constructor and exposes that list
 * through Obter, so later additions to or removals from the source collection do not reach the
 * facade.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using origComb = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.L01.origComb;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class OrigCombBaseFacade : IOrigCombFacade
    {

        private readonly List<origComb> _origComb;

        public OrigCombBaseFacade(IEnumerable<origComb> documentosReferenciados)
        {
            _origComb = new List<origComb>();

            // The sequence must not be null, since foreach would throw; an empty one leaves the
            // list empty.
            foreach (var d in documentosReferenciados)
            {

                _origComb.Add(d);

            }
        }

        /// <summary>
        /// Método para resgatar o grupo da Nota Fiscal Eletrônica criado.
        /// </summary>
        public TOrigComb Obter<TOrigComb>() where TOrigComb : class
        {
            // Works for List<origComb> or a type it converts to by reference, such as
            // IEnumerable<origComb>; otherwise null.
            return _origComb as TOrigComb;
        }
    }
}
