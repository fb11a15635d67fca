/*
 * Holds a toll voucher's supplier tax ID, payer document, purchase receipt number, amount and
 * voucher type, with a fluent builder on the same class. Criar returns an empty instance, each Com
 * method sets one property and returns that instance for chaining, and Build copies the values
 * into a new object. Unlike UnidadeTransporte, the five-argument constructor is public, so callers
 * may also skip the builder.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal 
{
    using MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos;

    public class ValePedagio
    {
        /// <summary>
        /// Stored as given; no format or length check is made on any of the text fields.
        /// </summary>
        public virtual string CnpjFornecedor { get; protected set; }
        public virtual string DocumentoResponsavelPagamento { get; protected set; }
        public virtual string NumeroComprovanteCompra { get; protected set; }
        public virtual decimal Valor { get; protected set; }
        public virtual TipoValePedagio TipoValePedagio { get; protected set; }

        public static ValePedagio Criar()
        {
            return new ValePedagio();
        }

        public virtual ValePedagio ComCnpjFornecedor(string cnpjfornecedor)
        {
            this.CnpjFornecedor = cnpjfornecedor;

            return this;
        }

        public virtual ValePedagio ComDocumentoResponsavelPagamento(string documentoresponsavelpagamento)
        {
            this.DocumentoResponsavelPagamento = documentoresponsavelpagamento;

            return this;
        }

        public virtual ValePedagio ComNumeroComprovanteCompra(string numerocomprovantecompra)
        {
            this.NumeroComprovanteCompra = numerocomprovantecompra;

            return this;
        }

        /// <summary>
        /// Any decimal, including zero or a negative amount, is accepted.
        /// </summary>
        public virtual ValePedagio ComValor(decimal valor)
        {
            this.Valor = valor;

            return this;
        }

        public virtual ValePedagio ComTipoValePedagio(TipoValePedagio tipoValePedagio)
        {
            this.TipoValePedagio = tipoValePedagio;

            return this;
        }

        /// <summary>
        /// Built from the current values, so a later ComValor on the builder does not change an
        /// object already returned.
        /// </summary>
        public virtual ValePedagio Build()
        {
            return new ValePedagio(CnpjFornecedor, DocumentoResponsavelPagamento, NumeroComprovanteCompra, Valor, TipoValePedagio);
        }

        /// <summary>
        /// Private, so an empty voucher comes only from Criar; its strings start null, its amount
        /// at 0 and its type at the enum's default value.
        /// </summary>
        private ValePedagio()
        {
        }
        public ValePedagio(string cnpjfornecedor, string documentoresponsavelpagamento, string numerocomprovantecompra, decimal valor, TipoValePedagio tipoValePedagio)
        {
            CnpjFornecedor = cnpjfornecedor;
            DocumentoResponsavelPagamento = documentoresponsavelpagamento;
            NumeroComprovanteCompra = numerocomprovantecompra;
            Valor = valor;
            TipoValePedagio = tipoValePedagio;
        }
    }
}
