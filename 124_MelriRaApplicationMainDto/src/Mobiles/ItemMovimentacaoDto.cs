/*
 * Describes one line of a movement: product reference, unit price, quantity, typed and calculated
 * discount and surcharge, stock text, price table, department, note, cancellation flag,
 * salesperson with commission, and technician.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    /// <summary>
    /// With DataContract, only members marked DataMember are serialized, and every public property
    /// here carries that attribute.
    /// </summary>
    [DataContract]
    public class ItemMovimentacaoDto
    {
        /// <summary>
        /// Numero is an int defaulting to zero, and nothing here ensures it is unique within a
        /// movement.
        /// </summary>
        [DataMember]
        public int Numero { get; set; }
        private string produtoServicoEmpresaReferencia = string.Empty;

        [DataMember]
        public string ProdutoServicoEmpresaReferencia
        {
            get { return this.produtoServicoEmpresaReferencia; }
            set { this.produtoServicoEmpresaReferencia = value; }
        }

        [DataMember]
        public decimal PrecoVenda { get; set; }

        [DataMember]
        public decimal Quantidade { get; set; }

        /// <summary>
        /// Typed and calculated discount and surcharge are stored side by side; this class computes
        /// neither from the other, so callers must keep them consistent.
        /// </summary>
        [DataMember]
        public decimal DescontoDigitado { get; set; }

        [DataMember]
        public decimal DescontoCalculado { get; set; }

        [DataMember]
        public decimal AcrescimoDigitado { get; set; }

        [DataMember]
        public decimal AcrescimoCalculado { get; set; }
        private string estoqueString = string.Empty;

        [DataMember]
        public string EstoqueString
        {
            get { return this.estoqueString; }
            set { this.estoqueString = value; }
        }

        private string tabelaPrecoReferencia = string.Empty;

        [DataMember]
        public string TabelaPrecoReferencia
        {
            get { return this.tabelaPrecoReferencia; }
            set { this.tabelaPrecoReferencia = value; }
        }

        private string departamentoReferencia = string.Empty;

        [DataMember]
        public string DepartamentoReferencia
        {
            get { return this.departamentoReferencia; }
            set { this.departamentoReferencia = value; }
        }

        private string observacao = string.Empty;

        [DataMember]
        public string Observacao
        {
            get { return this.observacao; }
            set { this.observacao = value; }
        }

        [DataMember]
        public bool Cancelado { get; set; }
        /// <summary>
        /// Unlike the other text members, vendedorReferencia and tecnicoReferencia have no
        /// initializer, so a new instance reads null for both.
        /// </summary>
        private string vendedorReferencia;

        [DataMember]
        public string VendedorReferencia
        {
            get { return this.vendedorReferencia; }
            set { this.vendedorReferencia = value; }
        }

        [DataMember]
        public decimal PercentualComissao { get; set; }
        private string tecnicoReferencia;

        [DataMember]
        public string TecnicoReferencia
        {
            get { return this.tecnicoReferencia; }
            set { this.tecnicoReferencia = value; }
        }
    }
}
