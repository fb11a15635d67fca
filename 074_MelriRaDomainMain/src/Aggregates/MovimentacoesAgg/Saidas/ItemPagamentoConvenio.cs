/*
 * Convenio payment item that yields no receivable installment, since ObterParcela returns null,
 * and always reports the fixed description "Crédito Loja".
 */
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class ItemPagamentoConvenio : ItemPagamento
    {
        private TipoConvenio _tipoConvenio;

        protected override ParcelaRecebimento ObterParcela(IPreDocumentoFiscal preDocumentoFiscal)
        {
            return null;
        }

        /// <summary>
        /// Backed by _tipoConvenio; only this class and its subclasses can assign it.
        /// </summary>
        public virtual TipoConvenio TipoConvenio
        {
            get { return _tipoConvenio; }
            protected set { _tipoConvenio = value; }
        }

        public override string Descricao
        {
            get { return "Crédito Loja"; }
        }
    }
}
