/*
 * Record of one installment, with its order, due date, numeric reference, decimal amount, account
 * reference text, formatted "nosso número" and the integer movement id it belongs to. Setters are
 * private, so values come only from the full constructor.
 */
using System;

namespace TalriBex.Database.Models
{
    public class PagamentoRecebimentoDb : BaseDb
    {
        public PagamentoRecebimentoDb()
        {
        }

        /// <summary>
        /// Referencia is a long, while contaReferencia is a string, and the parameter order (valor
        /// before contaReferencia) differs from the property order. Both matter when mapping
        /// columns positionally.
        /// </summary>
        public PagamentoRecebimentoDb(string objectId, int identificador, int ordem, DateTime vencimento, long referencia, decimal valor, string contaReferencia, string nossoNumeroFormatado, int idMovimentacao) : base(objectId, identificador)
        {
            Ordem = ordem;
            Vencimento = vencimento;
            Referencia = referencia;
            Valor = valor;
            ContaReferencia = contaReferencia;
            NossoNumeroFormatado = nossoNumeroFormatado;
            IdMovimentacao = idMovimentacao;
        }

        public int Ordem { get; private set; }
        public DateTime Vencimento { get; private set; }
        public long Referencia { get; private set; }
        public string ContaReferencia { get; private set; }
        public decimal Valor { get; private set; }
        public string NossoNumeroFormatado { get; private set; }
        public int IdMovimentacao { get; private set; }
    }
}
