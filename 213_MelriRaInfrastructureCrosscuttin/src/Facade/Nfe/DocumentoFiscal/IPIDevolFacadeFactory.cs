/*
 * Chained builder that stores the returned IPI amount and creates an IPIDevolFacade from it on
 * Criar.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class IPIDevolFacadeFactory
    {
        /// <summary>
        /// Stays 0 if SetarValorIpiDevolvido is never called, and Criar then builds a group with a
        /// zero amount.
        /// </summary>
        private decimal _valorIpiDevolvido;

        public IPIDevolFacadeFactory SetarValorIpiDevolvido(decimal valorIpiDevolvido)
        {
            _valorIpiDevolvido = valorIpiDevolvido;
            return this;
        }

        public IIPIDevolFacade Criar()
        {
            return new IPIDevolFacade(_valorIpiDevolvido);
        }
    }
}
