/*
 * Gathers a client's credit, pricing, payment, sales and withholding settings one setter at a time
 * and turns them into a Cliente in Criar. Each setter stores its value in a private field and
 * returns the same factory, so calls can be chained in any order. String references are parsed
 * into ObjectIds when they are set. Any field that is never set reaches Cliente with its type's
 * default value, such as 0, false, the default ObjectId or DateTime.MinValue.
 */
using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class ClienteFactory
    {
        private Decimal limiteCredito;
        private Boolean gerarCreditoCashback;
        /// <summary>
        /// The four ObjectId reference fields hold the default ObjectId until a setter assigns
        /// them.
        /// </summary>
        private ObjectId tabelaPrecoReferencia;
        private ObjectId formaPagamentoReferencia;
        private DateTime dataUltimaVenda;
        private ObjectId vendedorReferencia;
        private ObjectId transportadoraReferencia;
        private Int32 diasPrimeiroContatoPosVendaCliente;
        private Decimal percentualRetencaoIr;
        private ObjectId contaReferencia;
        private Int32 codigoEspeciePagamento;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarLimiteCredito(Decimal limiteCredito)
        {
            this.limiteCredito = limiteCredito;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarGerarCreditoCashback(Boolean gerarCreditoCashback)
        {
            this.gerarCreditoCashback = gerarCreditoCashback;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarTabelaPrecoReferencia(String tabelaPrecoReferencia)
        {
            // The success flag of TryParse is ignored, so a string that does not parse raises no
            // error. The field is left holding the default ObjectId that TryParse writes on
            // failure.
            ObjectId.TryParse(tabelaPrecoReferencia, out this.tabelaPrecoReferencia);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarFormaPagamentoReferencia(String formaPagamentoReferencia)
        {
            ObjectId.TryParse(formaPagamentoReferencia, out this.formaPagamentoReferencia);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarDataUltimaVenda(DateTime dataUltimaVenda)
        {
            this.dataUltimaVenda = dataUltimaVenda;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarVendedorReferencia(String vendedorReferencia)
        {            
            // Unlike the tabela, forma and conta setters, this one goes through
            // HelperObjectId.TryParseReferencia and stores whatever that returns.
            this.vendedorReferencia = HelperObjectId.TryParseReferencia(vendedorReferencia);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarTransportadoraReferencia(String transportadoraReferencia)
        {
            this.transportadoraReferencia = HelperObjectId.TryParseReferencia(transportadoraReferencia);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarDiasPrimeiroContatoPosVendaCliente(Int32 diasPrimeiroContatoPosVendaCliente)
        {
            this.diasPrimeiroContatoPosVendaCliente = diasPrimeiroContatoPosVendaCliente;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarPercentualRetencaoIr(Decimal percentualRetencaoIr)
        {
            this.percentualRetencaoIr = percentualRetencaoIr;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarContaReferencia(String contaReferencia)
        {
            // ClientePadraoPagamentoHelper later runs its IsDefaultOrEmpty check on this value. A
            // string that fails to parse therefore leads to the fallback account being used.
            ObjectId.TryParse(contaReferencia, out this.contaReferencia);

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ClienteFactory SetarCodigoEspeciePagamento(Int32 codigoEspeciePagamento)
        {
            // A code of zero or less, including the unset default 0, makes
            // ObterEspeciePagamentoPadraoCliente return the caller's default species.
            this.codigoEspeciePagamento = codigoEspeciePagamento;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Cliente Criar()
        {
            // Arguments are positional and are not in field order: dataUltimaVenda comes third,
            // before the reference ObjectIds, so moving one here changes which Cliente parameter
            // receives it. Each call builds a new Cliente from the current fields, so the factory
            // can be adjusted and reused between calls.
            return new Cliente(
                limiteCredito,
                gerarCreditoCashback,
                dataUltimaVenda,
                tabelaPrecoReferencia,
                formaPagamentoReferencia,
                vendedorReferencia,
                transportadoraReferencia,
                diasPrimeiroContatoPosVendaCliente,
                percentualRetencaoIr,
                contaReferencia,
                codigoEspeciePagamento);
        }
    }
}
