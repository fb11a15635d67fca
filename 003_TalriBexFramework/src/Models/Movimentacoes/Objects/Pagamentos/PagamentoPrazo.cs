/*
 * Deferred payment under ECF species code 3 that, when built, copies the installments stored for
 * the movement id into Parcelas, keeping order, due date, reference and value.
 */
using System.Collections.Generic;
using TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos.Parcelas;
using TalriBex.Framework.Services.Dados;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Pagamentos
{
    public class PagamentoPrazo : Pagamento
    {
        public PagamentoPrazo(decimal valor, int idMovimentacao) : base(3, valor)
        {
            // The list has to exist before AdicionarParcelas runs, because that method adds to it.
            Parcelas = new List<ItemPagamentoPrazo>();
            AdicionarParcelas(idMovimentacao);
        }

        private void AdicionarParcelas(int idMovimentacao)
        {
            // Installments are added in the sequence the stored collection yields them.
            foreach (var parcela in InformacaoPropriedade.PagamentosRecebimentos[idMovimentacao])
                Parcelas.Add(new ItemPagamentoPrazo(parcela.Ordem, parcela.Vencimento, parcela.Referencia, parcela.Valor));
        }

        public IList<ItemPagamentoPrazo> Parcelas { get; }
    }
}
