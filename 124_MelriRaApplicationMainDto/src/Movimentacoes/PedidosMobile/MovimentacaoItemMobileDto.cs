/*
 * Carries one line of a mobile order across a DataContract boundary. It holds price, quantity,
 * typed and computed discounts and surcharges, cancellation and restaurant flags, stock data and
 * references to people. Only members marked DataMember are serialized; the totals are recomputed
 * from them on every read and are never sent. String members start as empty strings, so a freshly
 * built item reads no nulls.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using System.Runtime.Serialization;
#nullable disable
namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class MovimentacaoItemMobileDto
    {
        [DataMember]

        public int Numero { get; set; }
        [DataMember]
        public string TabelaPrecoReferencia { get => tabelaPrecoReferencia; set => tabelaPrecoReferencia = value; }
        [DataMember]
        public string ProdutoServicoEmpresaReferencia { get => produtoServicoEmpresaReferencia; set => produtoServicoEmpresaReferencia = value; }
        [DataMember]
        public string IdAbastecimento { get => idAbastecimento; set => idAbastecimento = value; }

        [DataMember]
        public string IdItemMesaConta { get => idItemMesaConta; set => idItemMesaConta = value; }
        [DataMember]
        public string DepartamentoReferencia { get => departamentoReferencia; set => departamentoReferencia = value; }

        [DataMember]
        public decimal PrecoVenda { get; set; }

        [DataMember]
        public decimal Quantidade { get; set; }
        [DataMember]

        public decimal DescontoDigitado { get; set; }
        [DataMember]
        public decimal DescontoCalculado { get; set; }
        [DataMember]
        public decimal AcrescimoDigitado { get; set; }
        [DataMember]
        public decimal AcrescimoCalculado { get; set; }
        [DataMember]
        public decimal PercentualComissao { get; set; }
        [DataMember]

        public bool Cancelado { get; set; }
        [DataMember]

        public bool AdicionalRestaurante { get; set; }
        [DataMember]
        public bool ItemBase { get; set; }

        /// <summary>
        /// Adds the computed discount to the typed one; for example, 1.50 + 0.50 gives 2.00.
        /// </summary>
        public decimal TotalDesconto => DescontoCalculado + DescontoDigitado;
        public decimal TotalAcrescimo => AcrescimoCalculado + AcrescimoDigitado;
        /// <summary>
        /// Gross is quantity times unit price: with Quantidade 3 and PrecoVenda 10.00 that is
        /// 30.00, and with the 2.00 discount above, Total is 28.00.
        /// </summary>
        public decimal TotalBruto => Quantidade * PrecoVenda;
        /// <summary>
        /// Surcharges stay in TotalAcrescimo and do not enter this subtraction.
        /// </summary>
        public decimal Total => TotalBruto - TotalDesconto;
        /// <summary>
        /// Backing fields for the reference properties above. The initializers make a new item read
        /// empty strings, but the setters still accept null.
        /// </summary>
        private string tabelaPrecoReferencia = string.Empty;
        private string produtoServicoEmpresaReferencia = string.Empty;
        private string idAbastecimento = string.Empty;
        private string idItemMesaConta = string.Empty;
        private string departamentoReferencia = string.Empty;
        [DataMember]
        public EstoqueMobileDto Estoque { get; set; } = new EstoqueMobileDto();
        [DataMember]
        public string JsonEstoque { get; set; } = string.Empty;
        [DataMember]

        public string Observacao { get; set; } = string.Empty;
        [DataMember]
        public string VendedorReferencia { get; set; } = string.Empty;
        [DataMember]
        public string TecnicoReferencia { get; set; } = string.Empty;


    }
}
