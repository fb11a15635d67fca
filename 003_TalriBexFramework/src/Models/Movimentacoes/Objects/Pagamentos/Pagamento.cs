/*
 * Base for one payment of a given kind: subclasses pass a fixed ECF payment-species code and the
 * amount, and card kinds override AdicionarInformacaoTransacao to append items to the shared
 * InformacoesTransacoes list.
 */
using System.Collections.Generic;
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Itens;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Parcelas;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos
{
    public abstract class Pagamento
    {
        protected Pagamento(int especiePagamentoEcf, decimal valor)
        {
            InformacoesTransacoes = new List<ItemPagamento>();
            EspeciePagamentoEcf = especiePagamentoEcf;
            Valor = valor;
        }
        public int EspeciePagamentoEcf { get; private set; }
        public decimal Valor { get; private set; }
        /// <summary>
        /// The default does nothing, so kinds without card details silently ignore transaction
        /// items.
        /// </summary>
        public virtual void AdicionarInformacaoTransacao(dynamic itemTransacao) { }
        public IList<ItemPagamento> InformacoesTransacoes { get; }
    }
}
