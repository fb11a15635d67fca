using System;
using TalriBex.Framework.Models.Enums.PagamentosRecebimentos;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects
{
    /// <summary>
    /// Where an installment stands: pending, settled, reversed or cancelled, and for a settlement
    /// its date, amount, payment species and account.
    /// </summary>
    public class ParcelaHistorico
    {
        public ParcelaHistorico(TipoSituacao situacao, DateTime dataQuitacao, decimal valor, decimal valorQuitado,
            int codigoEspeciePagamento, Conta conta)
        {
            Situacao = situacao;
            DataQuitacao = dataQuitacao;
            Valor = valor;
            ValorQuitado = valorQuitado;
            CodigoEspeciePagamento = codigoEspeciePagamento;
            Conta = conta;
        }

        public TipoSituacao Situacao { get; }
        public DateTime DataQuitacao { get; }
        public decimal Valor { get; }
        public decimal ValorQuitado { get; }
        public int CodigoEspeciePagamento { get; }
        public Conta Conta { get; }
    }

    /// <summary>
    /// No history given: a pending installment.
    /// </summary>
    public class ParcelaHistoricoNull : ParcelaHistorico
    {
        public ParcelaHistoricoNull() : base(TipoSituacao.Pendentes, DateTime.MinValue, 0, 0, 0, new ContaNull())
        {
        }
    }
}
