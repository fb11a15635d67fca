/*
 * Describes an e-commerce order: header data, shipping, customer, items, coupon discount and
 * payment. Every reference-typed property starts non-null, so TotalPedido can read members without
 * null checks unless a setter assigns null. TotalPedido is recomputed on each read and is excluded
 * from data-contract serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.Ecommerce
{
    public class PedidoEcommerceDto
    {
        public string Numero
        {
            get;
            set;
        } = string.Empty;


        /// <summary>
        /// DateTime.MinValue is the default until a timestamp is assigned.
        /// </summary>
        public DateTime CriadoEm { get; set; } = DateTime.MinValue;
        public DateTime AtualizadoEm { get; set; } = DateTime.MinValue;

        public string Status
        {
            get;
            set;
        } = string.Empty;


        public string EnvioCodigo
        {
            get;
            set;
        } = string.Empty;


        public string EnvioDescricao
        {
            get;
            set;
        } = string.Empty;


        public decimal EnvioValor { get; set; }

        public EnderecoEntregaEcommerceDto EnderecoEntrega
        {
            get;
            set;
        } = new EnderecoEntregaEcommerceDto();


        public string Observacao
        {
            get;
            set;
        } = string.Empty;


        public ClienteEcommerceDto Cliente
        {
            get;
            set;
        } = new ClienteEcommerceDto();


        /// <summary>
        /// Starting from an empty sequence lets Sum in TotalPedido return 0 for an order with no
        /// items.
        /// </summary>
        public IEnumerable<ItemPedidoEcommerceDto> Itens
        {
            get;
            set;
        } = Enumerable.Empty<ItemPedidoEcommerceDto>();


        public string FormaPagamento
        {
            get;
            set;
        } = string.Empty;


        public decimal Troco { get; set; }
        public bool Retirar { get; set; }

        public string CupomDesconto
        {
            get;
            set;
        } = string.Empty;


        public decimal PercentualCupomDesconto { get; set; }
        public decimal Desconto { get; set; }

        public PagamentoEcommerceDto Pagamento
        {
            get;
            set;
        } = new PagamentoEcommerceDto();


        /// <summary>
        /// Adds shipping, the item totals and payment interest, then subtracts Desconto;
        /// PercentualCupomDesconto and Troco are not used. For example, EnvioValor 10, items 60 and
        /// 40, Desconto 5 and Juros 2 give 107.
        /// </summary>
        [IgnoreDataMember]
        public decimal TotalPedido => EnvioValor + Itens.Sum(i => i.Total) - Desconto + Pagamento.Juros;
    }
}
