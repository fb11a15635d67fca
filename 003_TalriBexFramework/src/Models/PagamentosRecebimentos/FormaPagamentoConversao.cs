/*
 * Holds a payment method's installment plan: delay to the first installment, installment count,
 * interval between installments and interest rate. SetarFormaPagamento routes each value through a
 * private setter. Only the installment count is adjusted: it falls back to a single installment
 * when the given count is not positive.
 */
using TalriBex.Database.Models;

namespace TalriBex.Framework.Models.PagamentosRecebimentos
{
    public class FormaPagamentoConversao
    {
        /// <summary>
        /// Fallback count used by SetarQuantidadeParcela; nothing in the class changes it.
        /// </summary>
        private int _quantidadeParcelasPadrao = 1;

        public void SetarFormaPagamento(int id, bool ativo, string descricao, int diasPrimeiraParcela, int quantidadeParcela,
            int diasIntervalo, decimal taxaJuro)
        {
            SetarId(id);
            SetarAtivo(ativo);
            SetarDescricao(descricao);
            SetarDiasPrimeiraParcela(diasPrimeiraParcela);
            SetarQuantidadeParcela(quantidadeParcela);
            SetarDiasIntervalo(diasIntervalo);
            SetarTaxaJuro(taxaJuro);
        }

        private void SetarId(int id)
        {
            Id = id;
        }
        
        private void SetarAtivo(bool ativo)
        {
            Ativo = ativo;
        }

        private void SetarDescricao(string descricao)
        {
            Descricao = descricao;
        }

        private void SetarDiasPrimeiraParcela(int diasPrimeiraParcela)
        {
            DiasPrimeiraParcela = diasPrimeiraParcela;
        }

        private void SetarQuantidadeParcela(int quantidadeParcela)
        {
            // Example: 0 or -3 becomes 1, while 6 stays 6. After SetarFormaPagamento,
            // QuantidadeParcela is therefore at least 1.
            QuantidadeParcela = quantidadeParcela > 0 ? quantidadeParcela : _quantidadeParcelasPadrao;
        }

        private void SetarDiasIntervalo(int diasIntervalo)
        {
            DiasIntervalo = diasIntervalo;
        }

        private void SetarTaxaJuro(decimal taxaJuro)
        {
            TaxaJuro = taxaJuro;
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public int DiasPrimeiraParcela { get; private set; }
        /// <summary>
        /// Stays 0 until SetarFormaPagamento runs, since the fallback applies only inside that
        /// call.
        /// </summary>
        public int QuantidadeParcela { get; private set; }
        public int DiasIntervalo { get; private set; }
        public decimal TaxaJuro { get; private set; }
    }
}
