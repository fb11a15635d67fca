/*
 * Holds a list of ObsCont as received, without copying, so later changes to that list show through
 * Obter; TObsCont must be List<ObsCont> or a type it converts to, else null.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ObsContFacade : IObsContFacade
    {
        private readonly List<ObsCont> _listaObsCont;

        public ObsContFacade(List<ObsCont> listaObsCont)
        {
            _listaObsCont = listaObsCont;
        }

        public TObsCont Obter<TObsCont>() where TObsCont : class
        {
            return _listaObsCont as TObsCont;
        }
    }
}
