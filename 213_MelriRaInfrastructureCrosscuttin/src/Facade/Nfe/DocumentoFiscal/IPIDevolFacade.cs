/*
 * Holds one returned-IPI group whose only value, vIPIDevol, is set once in the constructor. Obter
 * exposes it.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UA;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IPIDevolFacade : IIPIDevolFacade
    {
        private readonly IPIDevol _ipiDevol;

        public IPIDevolFacade(decimal valorIpiDevolvido)
        {
            _ipiDevol = new IPIDevol()
            {
                vIPIDevol = valorIpiDevolvido
            };
        }

        /// <summary>
        /// The as cast gives null, rather than throwing, for any TIPIDevol that the stored IPIDevol
        /// cannot be converted to.
        /// </summary>
        public TIPIDevol Obter<TIPIDevol>() where TIPIDevol : class
        {
            return _ipiDevol as TIPIDevol;
        }
    }
}
