/*
 * Describes one payment method: description, payment type code, card code, currency code and
 * allowed BIN codes. Criar returns an empty instance from the private constructor. Each Com*
 * method sets one property on the receiver and returns a new object from Build carrying all five
 * values. So Criar().ComDescricao("x").ComCodigoMoeda("y") creates two new objects, and the last
 * one has both values. No value is checked, so nulls pass through.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech
{
    public class FormaPagamento
    {
        #region Propriedades
        /// <summary>
        /// Descrição da forma de pagamento
        /// </summary>
        public virtual string Descricao { get; protected set; }

        /// <summary>
        /// Código do tipo de pagamento
        /// </summary>
        public virtual string CodigoTipoPagamento { get; protected set; }

        /// <summary>
        /// Código do cartão (Bandeira)
        /// </summary>
        public virtual string CodigoCartao { get; protected set; }

        /// <summary>
        /// Código da moeda de pagamento
        /// </summary>
        public virtual string CodigoMoeda { get; protected set; }

        /// <summary>
        /// Lista dos códigos dos BINs permitidos para pagamento
        /// </summary>
        public virtual IEnumerable<string> Bins { get; protected set; }

        #endregion

        #region Construtores
        private FormaPagamento()
        {
        }

        /// <summary>
        /// Arguments map one to one to the properties in this order, and Build relies on the same
        /// order.
        /// </summary>
        public FormaPagamento(string descripcion, string codigoTipoPago, string codigoTarjeta, string codigoMoneda, IEnumerable<string> bins)
        {
            this.Descricao = descripcion;
            this.CodigoTipoPagamento = codigoTipoPago;
            this.CodigoCartao = codigoTarjeta;
            this.CodigoMoeda = codigoMoneda;
            this.Bins = bins;
        }

        #endregion

        #region Métodos
        public static FormaPagamento Criar()
        {
            return new FormaPagamento();
        }

        public virtual FormaPagamento ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            // Every Com* method returns a copy, not this, while still changing the receiver.
            return this.Build();
        }

        public virtual FormaPagamento ComCodigoTipoPagamento(string codigoTipoPagamento)
        {
            this.CodigoTipoPagamento = codigoTipoPagamento;
            return this.Build();
        }

        public virtual FormaPagamento ComCodigoCartao(string codigoCartao)
        {
            this.CodigoCartao = codigoCartao;
            return this.Build();
        }

        public virtual FormaPagamento ComCodigoMoeda(string codigoMoeda)
        {
            this.CodigoMoeda = codigoMoeda;
            return this.Build();
        }

        public virtual FormaPagamento ComBins(IEnumerable<string> bins)
        {
            // Only the reference is stored; the BIN list is not copied.
            this.Bins = bins;
            return this.Build();
        }

        public virtual FormaPagamento Build()
        {
            // Argument order must match the constructor, or values end up in the wrong properties.
            return new FormaPagamento(this.Descricao, this.CodigoTipoPagamento, this.CodigoCartao, this.CodigoMoeda, this.Bins);
        }
        #endregion
    }
}
