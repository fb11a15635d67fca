/*
 * Builds one detPag payment entry from an indicator, a type, a description, an amount and an
 * optional card, and returns it through Obter<T>.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.YA01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PagItemFacade : IPagItemFacade
    {
        public PagItemFacade(int indicadorFormaPagamento, int tipoFormaPagamento, string descricaoFormaPagamento, decimal valor, ICardFacade cardFacade)
        {
            // If no card facade is given, card stays null. Type 91 forces vPag to 0m whatever
            // amount was passed: type 91 with valor 50 stores 0, while type 1 with valor 50 stores
            // 50.
            _pagItem = new detPag
                           {
                               indPag = indicadorFormaPagamento,
                               card = cardFacade?.Obter<Card>(),
                               tPag = tipoFormaPagamento,
                               xPag = descricaoFormaPagamento,
                               vPag = tipoFormaPagamento.Equals(91) ? 0m : valor
                           };
        }

        public TDetPag Obter<TDetPag>() where TDetPag : class
        {
            return _pagItem as TDetPag;
        }

        /// <summary>
        /// Set only in the constructor. Obter returns this same instance on every call.
        /// </summary>
        private readonly detPag _pagItem;
    }
}
