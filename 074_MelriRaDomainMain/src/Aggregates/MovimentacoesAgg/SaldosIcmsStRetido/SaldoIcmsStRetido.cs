/*
 * Records one purchase's ICMS ST figures for a product and movement, with a running balance in
 * SaldoRestante. Per-unit values divide the purchase totals by QuantidadeCompra, and the balance
 * values multiply those by SaldoRestante, so they follow every balance change. Records are built
 * either by the full constructor or by Criar plus chained Com... setters, then the balance is
 * moved by the Baixar, Adicionar, Preencher and Zerar methods.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido
{
    [CollectionName("SaldosIcmsStRetido")]
    public class SaldoIcmsStRetido : EntityBase
    {
        /// <summary>
        /// Kept private and reached through Criar; every value stays at its default, so
        /// QuantidadeCompra is 0 until it is set.
        /// </summary>
        private SaldoIcmsStRetido()
        {
        }

        /// <summary>
        /// When id is omitted an empty ObjectId goes to the base; SaldoRestante is taken as given,
        /// not derived from QuantidadeCompra.
        /// </summary>
        public SaldoIcmsStRetido(ObjectId produtoEmpresaReferencia, ObjectId movimentacaoReferencia, DateTime dataMovimentacao, decimal quantidadeCompra, decimal saldoRestante, decimal valorStCompra, decimal baseCalculoStCompra, decimal valorIcms, ObjectId id = new ObjectId())
            : base(id)
        {
            ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            MovimentacaoReferencia = movimentacaoReferencia;
            DataMovimentacao = dataMovimentacao;
            QuantidadeCompra = quantidadeCompra;
            SaldoRestante = saldoRestante;
            ValorStCompra = valorStCompra;
            BaseCalculoStCompra = baseCalculoStCompra;
            ValorIcms = valorIcms;
        }

        [Index("ProdutoEmpresaReferencia")]
        public virtual ObjectId ProdutoEmpresaReferencia { get; protected set; }
        [Index("MovimentacaoReferencia")]
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }
        public virtual DateTime DataMovimentacao { get; protected set; }
        public virtual decimal QuantidadeCompra { get; protected set; }

        public virtual decimal ValorStCompra { get; protected set; }
        public virtual decimal BaseCalculoStCompra { get; protected set; }
        public virtual decimal SaldoRestante { get; protected set; }
        /// <summary>
        /// Per-unit ST: ValorStCompra 100 over QuantidadeCompra 8 gives 12.5 before Arredondar(4);
        /// a zero quantity throws DivideByZeroException when read.
        /// </summary>
        public virtual decimal ValorRetidoCompra => ((ValorStCompra / QuantidadeCompra)).Arredondar(4);
        /// <summary>
        /// Scales the unit value by the current balance: 12.5 per unit with SaldoRestante 3 gives
        /// 37.5.
        /// </summary>
        public virtual decimal ValorRetidoCompraSaldo => ((ValorRetidoCompra * SaldoRestante)).Arredondar(4);
        public virtual decimal BaseCalculoRetidoCompra => ((BaseCalculoStCompra / QuantidadeCompra)).Arredondar(4);
        public virtual decimal BaseCalculoRetidoCompraSaldo => ((BaseCalculoRetidoCompra * SaldoRestante)).Arredondar(4);
        public virtual bool Cancelado { get; protected set; }

        public virtual decimal ValorIcms { get; protected set; }
        /// <summary>
        /// Same per-unit pattern for ICMS, with the same zero-quantity throw.
        /// </summary>
        public virtual decimal ValorIcmsUnitario => ((ValorIcms / QuantidadeCompra)).Arredondar(4);
        public virtual decimal ValorIcmsSaldo => ((ValorIcmsUnitario * SaldoRestante)).Arredondar(4);

        #region  Métodos

        /// <summary>
        /// Only sets the flag; balance and amounts are left as they are, and no method here clears
        /// it.
        /// </summary>
        public virtual SaldoIcmsStRetido Cancelar()
        {
            Cancelado = true;

            return this;
        }

        /// <summary>
        /// Moves the balance by exactly valor, with no range check here.
        /// </summary>
        public virtual void BaixarSaldoIcmsStRetido(decimal valor)
        {
            SaldoRestante -= valor;
        }

        public virtual void AdicionarSaldoIcmsStRetido(decimal valor)
        {
            SaldoRestante += valor;
        }

        /// <summary>
        /// Restores the full purchased quantity, so each Saldo value matches its purchase total up
        /// to Arredondar.
        /// </summary>
        public virtual void PreencherSaldoIcmsStRetido()
        {
            SaldoRestante = QuantidadeCompra;
        }

        public virtual void ZerarSaldoIcmsStRetido()
        {
            SaldoRestante = 0;
        }

        /// <summary>
        /// Start of the fluent path; each Com... setter returns the same instance for chaining.
        /// </summary>
        public static SaldoIcmsStRetido Criar()
        {
            return new SaldoIcmsStRetido();
        }

        public virtual SaldoIcmsStRetido ComProdutoEmpresaReferencia(ObjectId produtoReferencia)
        {
            ProdutoEmpresaReferencia = produtoReferencia;
            return this;
        }

        public virtual SaldoIcmsStRetido ComMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            MovimentacaoReferencia = movimentacaoReferencia;
            return this;
        }

        public virtual SaldoIcmsStRetido ComDataMovimentacao(DateTime data)
        {
            DataMovimentacao = data;
            return this;
        }

        public virtual SaldoIcmsStRetido ComQuantidadeCompra(decimal quantidade)
        {
            QuantidadeCompra = quantidade;
            return this;
        }

        public virtual SaldoIcmsStRetido ComValorStCompra(decimal valorSt)
        {
            ValorStCompra = valorSt;
            return this;
        }

        public virtual SaldoIcmsStRetido ComBaseCalculoStCompra(decimal baseCalculoSt)
        {
            BaseCalculoStCompra = baseCalculoSt;
            return this;
        }

        public virtual SaldoIcmsStRetido ComSaldoRestante(decimal saldo)
        {
            SaldoRestante = saldo;
            return this;
        }

        public virtual SaldoIcmsStRetido ComValorIcms(decimal valorIcms)
        {
            ValorIcms = valorIcms;
            return this;
        }
        #endregion
    }
}
