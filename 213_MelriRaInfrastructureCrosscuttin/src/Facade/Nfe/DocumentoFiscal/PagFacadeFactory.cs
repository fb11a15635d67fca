/*
 * Collects payment item facades and a change amount, then builds a PagFacade from them.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PagFacadeFactory
    {
        /// <summary>
        /// Items accumulate across calls and are never cleared. Criar passes this list object
        /// itself to PagFacade rather than a new list.
        /// </summary>
        private readonly List<IPagItemFacade> _pagamentos = new List<IPagItemFacade>();

        private decimal _valorTroco;

        public PagFacadeFactory AdicionarPagamentos(params IPagItemFacade[] pagamentos)
        {
            // Passing a null array explicitly throws here, while null elements inside the array
            // are added as they are. Calling the method with no arguments adds nothing.
            foreach (var pagItemFacade in pagamentos)
                _pagamentos.Add(pagItemFacade);

            return this;
        }

        public PagFacadeFactory SetarValorTroco(decimal valorTroco)
        {
            _valorTroco = valorTroco;
            return this;
        }

        public IPagFacade Criar()
        {
            return new PagFacade(_pagamentos, _valorTroco);
        }
    }
}
