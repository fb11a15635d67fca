/*
 * Fluent builder for PagItemFacade. Its setters store the indicator, type, description, amount and
 * card facade in any order, and Criar passes them to a new item. The zeroing of the amount for
 * type 91 happens in PagItemFacade, not here.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class PagItemFacadeFactory
    {
        private int _indicadorFormaPagamento;
        private int _tipoFormaPagamento;
        private decimal _valor;
        private ICardFacade _cardFacade;
        private string _descricaoFormaPagamento;

        public PagItemFacadeFactory SetarIndicadorFormaPagamento(int indicadorFormaPagamento)
        {
            _indicadorFormaPagamento = indicadorFormaPagamento;
            return this;
        }

        /// <summary>
        /// This value decides whether the amount is kept. Because it is only checked when
        /// PagItemFacade is constructed, it can be set before or after SetarValor.
        /// </summary>
        public PagItemFacadeFactory SetarTipoFormaPagamento(int formaPagamento)
        {
            _tipoFormaPagamento = formaPagamento;
            return this;
        }

        public PagItemFacadeFactory SetarDescricaoFormaPagamento(string descricaoFormaPagamento)
        {
            _descricaoFormaPagamento = descricaoFormaPagamento;
            return this;
        }

        public PagItemFacadeFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        /// <summary>
        /// This is optional; if it is left unset, the item's card is null.
        /// </summary>
        public PagItemFacadeFactory SetarCardFacade(ICardFacade card)
        {
            _cardFacade = card;
            return this;
        }

        public IPagItemFacade Criar()
        {
            return new PagItemFacade(_indicadorFormaPagamento, _tipoFormaPagamento, _descricaoFormaPagamento, _valor, _cardFacade);
        }
    }
}
