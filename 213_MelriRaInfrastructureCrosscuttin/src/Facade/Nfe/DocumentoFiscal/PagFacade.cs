/*
 * Builds one Pag from a sequence of payment item facades, taking each one's detPag, plus the
 * change value.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PagFacade : IPagFacade
    {
        private readonly Pag _pagamento;

        public PagFacade(IEnumerable<IPagItemFacade> pagamentos, decimal valorTroco)
        {
            _pagamento = new Pag
            {
                detPag = pagamentos.Select(x => x.Obter<detPag>()).ToList(),
                vTroco = valorTroco
            };
        }

        public TPag Obter<TPag>() where TPag : class
        {
            return _pagamento as TPag;
        }
    }
}
