/*
 * Wraps a list of tracking items. The constructor pulls the rastro out of each item facade at
 * once, and Obter hands back that list, or null when TRastro is not List<rastro> or a type it
 * implements.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class RastroFacade : IRastroFacade
    {
        private readonly List<rastro> _rastro;

        public RastroFacade(IEnumerable<IRastroItemFacade> rastro)
        {
            _rastro = new List<rastro>();
            foreach (var d in rastro)
            {
                _rastro.Add(d.Obter<rastro>());
            }
        }

        public TRastro Obter<TRastro>() where TRastro : class
        {
            return _rastro as TRastro;
        }
    }
}
