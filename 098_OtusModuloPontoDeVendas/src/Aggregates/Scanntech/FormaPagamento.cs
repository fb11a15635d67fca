/*
 * Holds a payment method with a description, type code, card code, currency code and a sequence of
 * bins. It can be filled through the constructor or through a fluent chain that starts at Criar.
 * Each Com method returns a fresh object made by Build.
 */
using System.Collections.Generic;

namespace Otus.Modulo.PontoDeVendas.Aggregates.Scanntech
{
    public class FormaPagamento
    {
        private FormaPagamento()
        {
        }

        public FormaPagamento(string descripcion, string codigoTipoPago, string codigoTarjeta, string codigoMoneda, IEnumerable<string> bins)
        {
            Descricao = descripcion;
            CodigoTipoPagamento = codigoTipoPago;
            CodigoCartao = codigoTarjeta;
            CodigoMoeda = codigoMoneda;
            Bins = bins;
        }

        public string Descricao { get; protected set; }
        public string CodigoTipoPagamento { get; protected set; }
        public string CodigoCartao { get; protected set; }
        public string CodigoMoeda { get; protected set; }
        public IEnumerable<string> Bins { get; protected set; }

        public static FormaPagamento Criar()
        {
            return new FormaPagamento();
        }

        /// <summary>
        /// Each Com method changes this instance and then returns a copy. In
        /// Criar().ComDescricao(a).ComCodigoMoeda(b), the second call runs on the copy made by the
        /// first, so the result holds both values.
        /// </summary>
        public FormaPagamento ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public FormaPagamento ComCodigoTipoPagamento(string codigoTipoPagamento)
        {
            CodigoTipoPagamento = codigoTipoPagamento;
            return Build();
        }

        public FormaPagamento ComCodigoCartao(string codigoCartao)
        {
            CodigoCartao = codigoCartao;
            return Build();
        }

        public FormaPagamento ComCodigoMoeda(string codigoMoeda)
        {
            CodigoMoeda = codigoMoeda;
            return Build();
        }

        public FormaPagamento ComBins(IEnumerable<string> bins)
        {
            Bins = bins;
            return Build();
        }

        /// <summary>
        /// Build copies each property into a new object; the Bins sequence reference is shared
        /// between the copies, not duplicated.
        /// </summary>
        public FormaPagamento Build()
        {
            return new FormaPagamento(Descricao, CodigoTipoPagamento, CodigoCartao, CodigoMoeda, Bins);
        }
    }
}
