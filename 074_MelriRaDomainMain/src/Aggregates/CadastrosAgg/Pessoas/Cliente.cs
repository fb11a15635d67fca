/*
 * Cliente holds a customer's commercial settings: a credit limit, a cashback flag, the last sale
 * date and ObjectId references to a price table, a payment method, a seller, a carrier and an
 * account. The matching objects are not loaded here. The caller passes candidate collections to
 * the Preencher methods, which pick the entry whose Id equals the stored reference. The Obter
 * methods then return that entry. Credit and cashback item lists are stored as given and summed on
 * demand, so TotalCredito and TotalCashback reflect whatever was last passed in.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.CreditosCliente;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    public class Cliente
    {
        #region Campos

        /// <summary>
        /// Resolved counterparts of the reference properties; each stays null until its Preencher
        /// method runs, or when no candidate matched.
        /// </summary>
        private TabelaPreco _tabelaPreco;
        private FormaPagamento _formaPagamento;
        private Pessoa _vendedor;
        private Pessoa _transportadora;
        /// <summary>
        /// Stored as passed, without being enumerated, so the totals enumerate these sequences
        /// again on every read.
        /// </summary>
        private IEnumerable<ItemCreditoDebitoCliente> _itensCreditoDebito;
        private IEnumerable<ItemCreditoDebitoCashback> _itensCreditoDebitoCashback;

        #endregion

        #region Construtor
        
        /// <summary>
        /// Each reference and numeric argument is optional; when one is omitted, its type's default
        /// value is stored unchanged.
        /// </summary>
        public Cliente(
            decimal limiteCredito,
            bool gerarCreditoCashback,
            DateTime dataUltimaVenda,
            ObjectId tabelaPrecoReferencia = new ObjectId (),
            ObjectId formaPagamentoReferencia = new ObjectId (),
            ObjectId vendedorReferencia = new ObjectId (),
            ObjectId transportadoraReferencia = new ObjectId (),
            int diasPrimeiroContatoPosVendaCliente = default (int), 
            decimal percentualRetencaoIr = default (decimal), 
            ObjectId contaReferencia = new ObjectId(), 
            int codigoEspeciePagamento = default (int))
        {
            LimiteCredito = limiteCredito;
            GerarCreditoCashback = gerarCreditoCashback;
            TabelaPrecoReferencia = tabelaPrecoReferencia;
            DataUltimaVenda = dataUltimaVenda;            

            FormaPagamentoReferencia = formaPagamentoReferencia;
            VendedorReferencia = vendedorReferencia;
            TransportadoraReferencia = transportadoraReferencia;
            DiasPrimeiroContatoPosVendaCliente = diasPrimeiroContatoPosVendaCliente;
            PercentualRetencaoIr = percentualRetencaoIr;
            ContaReferencia = contaReferencia;
            CodigoEspeciePagamento = codigoEspeciePagamento;

        }

        /// <summary>
        /// Leaves every property at its type's default, and every resolved field null.
        /// </summary>
        public Cliente ():base ()
        {            
        }
        #endregion

        #region Propriedades

        public virtual decimal LimiteCredito { get; protected set; }

        public virtual bool GerarCreditoCashback { get; protected set; }

        public virtual DateTime DataUltimaVenda { get; protected set; }

        public virtual ObjectId TabelaPrecoReferencia { get; protected set; }

        public virtual ObjectId FormaPagamentoReferencia { get; protected set; }

        public virtual ObjectId VendedorReferencia { get; protected set; }

        public virtual ObjectId TransportadoraReferencia { get; protected set; }

        public virtual int DiasPrimeiroContatoPosVendaCliente { get; protected set; }

        public virtual decimal PercentualRetencaoIr { get; protected set; }

        public virtual ObjectId ContaReferencia { get; protected set; }

        public virtual int CodigoEspeciePagamento { get; protected set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Only the reference changes; a previously resolved TabelaPreco stays cached until
        /// Preencher is called again with the new reference in place.
        /// </summary>
        public virtual void SetarTabelaPrecoReferencia(ObjectId tabelaPrecoReferencia)
        {
            TabelaPrecoReferencia = tabelaPrecoReferencia;
        }

        public virtual void SetarVendedorReferencia(ObjectId vendedorReferencia)
        {
            VendedorReferencia = vendedorReferencia;
        }

        public virtual void SetarTransportadoraReferencia(ObjectId transportadoraReferencia)
        {
            TransportadoraReferencia = transportadoraReferencia;
        }

        public virtual void SetarContaReferencia(ObjectId contaReferencia)
        {
            ContaReferencia = contaReferencia;
        }

        public virtual void SetarCodigoEspeciePagamento(int codigoEspeciePagamento)
        {
            CodigoEspeciePagamento = codigoEspeciePagamento;
        }

        /// <summary>
        /// Takes the first table whose Id equals TabelaPrecoReferencia; if nothing matches, the
        /// cached table becomes null, even if one was resolved before.
        /// </summary>
        public virtual void Preencher(IEnumerable<TabelaPreco> tabelasPreco)
        {
            _tabelaPreco = tabelasPreco.ToListEmptyWhenNull().FirstOrDefault(a => a.Id.Equals(TabelaPrecoReferencia));
        }

        /// <summary>
        /// Matches on FormaPagamentoReferencia, which only the constructor sets.
        /// </summary>
        public virtual void Preencher(IEnumerable<FormaPagamento> formasPagamento)
        {
            _formaPagamento = formasPagamento.ToListEmptyWhenNull().FirstOrDefault(a => a.Id.Equals(FormaPagamentoReferencia));
        }

        /// <summary>
        /// Vendors and carriers are both Pessoa, so these methods carry distinct names rather than
        /// Preencher overloads, which could not be told apart by parameter type.
        /// </summary>
        public virtual void PreencherVendedores(IEnumerable<Pessoa> vendedores)
        {
            _vendedor = vendedores.ToListEmptyWhenNull().FirstOrDefault(a => a.Id.Equals(VendedorReferencia));
        }

        public virtual void PreencherTransportadoras(IEnumerable<Pessoa> transportadoras)
        {
            _transportadora = transportadoras.ToListEmptyWhenNull().FirstOrDefault(a => a.Id.Equals(TransportadoraReferencia));
        }

        /// <summary>
        /// Replaces any earlier list; passing null makes TotalCredito fall back to zero.
        /// </summary>
        public virtual void Preencher(IEnumerable<ItemCreditoDebitoCliente> itensCreditoDebito)
        {                
           _itensCreditoDebito = itensCreditoDebito;
        }

        public virtual void Preencher(IEnumerable<ItemCreditoDebitoCashback> itensCreditoDebitoCashback)
        {                
           _itensCreditoDebitoCashback = itensCreditoDebitoCashback;
        }

        /// <summary>
        /// Returns null until PreencherVendedores has found a matching Id.
        /// </summary>
        public virtual Pessoa ObterVendedor ()
        {
            return _vendedor;
        }

        public virtual Pessoa ObterTransportadora()
        {
            return _transportadora;
        }
        public virtual TabelaPreco ObterTabelaPreco()
        {
            return _tabelaPreco;
        }

        public virtual FormaPagamento ObterFormaPagamento ()
        {
            return _formaPagamento;
        }

        /// <summary>
        /// Exposes the stored sequence itself, or null when Preencher was never called.
        /// </summary>
        public virtual IEnumerable<ItemCreditoDebitoCliente> ObterItensCreditoDebito => _itensCreditoDebito;

        public virtual IEnumerable<ItemCreditoDebitoCashback> ObterItensCreditoDebitoCashback => _itensCreditoDebitoCashback;

        /// <summary>
        /// Null list yields 0 through the null-coalescing operator, and an empty list also sums to
        /// 0; for items valued 50 and 20 the result is 70.
        /// </summary>
        public virtual decimal TotalCredito => _itensCreditoDebito?.Sum(x => x.Valor) ?? 0;

        /// <summary>
        /// Same rule as TotalCredito, applied to the cashback items.
        /// </summary>
        public virtual decimal TotalCashback => _itensCreditoDebitoCashback?.Sum(x => x.Valor) ?? 0;

        #endregion
    }
}
