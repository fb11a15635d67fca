/*
 * Holds an immutable snapshot of one installment: its ids, dates, amounts, status text and the
 * counterparty's name and document. Every field is set once by the single constructor and exposed
 * through get-only properties.
 */
namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas
{
    using MongoDB.Bson;
    using System;

    /// <summary>
    /// As a struct, each copy is independent. default(HistoricoParcela) bypasses the constructor,
    /// leaving strings null, amounts zero and dates at DateTime.MinValue.
    /// </summary>
    public struct HistoricoParcela
    {
        public HistoricoParcela(ObjectId id, string documento, int ordem, string descricao, DateTime dataEmissao, DateTime dataVencimento,
                                decimal valor, decimal valorTotal, decimal valorQuitado, DateTime dataQuitacao, string situacao, string pessoaNome, string pessoaDocumento,
                                string movimentacaoReferencia)
        {
            this.Id = id;
            this.Documento = documento;
            this.Ordem = ordem;
            this.Descricao = descricao;
            this.DataEmissao = dataEmissao;
            this.DataVencimento = dataVencimento;
            // DataQuitacao is a non-nullable DateTime, so the caller decides what value stands for
            // an installment that has not been settled.
            this.DataQuitacao = dataQuitacao;
            this.Valor = valor;
            this.ValorTotal = valorTotal;
            this.ValorQuitado = valorQuitado;
            // Situacao here is plain text, unlike the Situacao value object that the history
            // classes expose.
            this.Situacao = situacao;
            this.PessoaNome = pessoaNome;
            this.PessoaDocumento = pessoaDocumento;
            this.MovimentacaoReferencia = movimentacaoReferencia;
        }

        public ObjectId Id
        {
            get;
        }

        public string Documento
        {
            get;
        }

        public int Ordem
        {
            get;
        }

        public string Descricao
        {
            get;
        }

        public DateTime DataEmissao
        {
            get;
        }

        public DateTime DataVencimento
        {
            get;
        }

        public DateTime DataQuitacao
        {
            get;
        }

        public decimal Valor
        {
            get;
        }

        public decimal ValorTotal
        {
            get;
        }

        public decimal ValorQuitado
        {
            get;
        }

        public string Situacao
        {
            get;
        }

        public string PessoaNome
        {
            get;
        }

        public string PessoaDocumento
        {
            get;
        }

        public string MovimentacaoReferencia
        {
            get;
        }
    }
}
