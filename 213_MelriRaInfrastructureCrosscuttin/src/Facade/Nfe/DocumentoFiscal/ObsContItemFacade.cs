/*
 * Wraps one contributor observation as an ObsCont with the given field name and text, built once
 * and returned by Obter, which gives null for an incompatible TObsCont.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class ObsContItemFacade : IObsContItemFacade
    {
        private readonly ObsCont _obsCont;

        public ObsContItemFacade(string campo, string texto)
        {
            _obsCont = new ObsCont
            {
                xCampo = campo,
                xTexto = texto
            };
        }

        public TObsCont Obter<TObsCont>() where TObsCont : class
        {
            return _obsCont as TObsCont;
        }
    }
}
