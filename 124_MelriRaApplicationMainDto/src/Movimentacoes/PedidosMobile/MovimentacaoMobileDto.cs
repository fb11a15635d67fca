/*
 * Holds a whole mobile order as a DataContract message. The header carries customer, seller, price
 * table, payment, freight and dates, and the body carries collections of items, payments,
 * installments and referenced movements. Each item computes its own totals. Collections default to
 * empty sequences and most strings to empty strings, so a new instance can be enumerated and read
 * without null checks, though the setters still accept null. Dates travel as strings, and
 * LarguraImpressoMobile is derived on read and not serialized.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
#nullable disable
namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class MovimentacaoMobileDto
    {
        [DataMember]
        public int NumeroCaixa { get; set; }
        /// <summary>
        /// Raw printer roll width as an integer; consumers read it through LarguraImpressoMobile
        /// below.
        /// </summary>
        [DataMember]
        public int LarguraBobinaImpressao { get; set; }
        /// <summary>
        /// Casts the stored integer to the enum and replaces Vazio with Quatro, so this property
        /// never returns Vazio. Any other integer is cast as is, even one that no enum member
        /// names.
        /// </summary>
        public LarguraImpressoMobile LarguraImpressoMobile => (LarguraImpressoMobile)LarguraBobinaImpressao == LarguraImpressoMobile.Vazio ? LarguraImpressoMobile.Quatro : (LarguraImpressoMobile)LarguraBobinaImpressao;
        [DataMember]
        public IEnumerable<MovimentacaoReferenciadaMobileDto> MovimentacoesReferenciadas { get; set; } = Enumerable.Empty<MovimentacaoReferenciadaMobileDto>();
        [DataMember]
        public string IdServidor { get; set; } = string.Empty;
        [DataMember]

        public string Id { get => id; set => id = value; }
        [DataMember]
        public string VendedorReferencia { get => vendedorReferencia; set => vendedorReferencia = value; }
        [DataMember]
        public string TecnicoReferencia { get => tecnicoReferencia; set => tecnicoReferencia = value; }
        [DataMember]
        public string PessoaReferencia { get => pessoaReferencia; set => pessoaReferencia = value; }
        [DataMember]
        public string PessoaNome { get => pessoaNome; set => pessoaNome = value; }
        [DataMember]
        public string PessoaDocumento { get => pessoaDocumento; set => pessoaDocumento = value; }
        [DataMember]
        public string Observacao { get => observacao; set => observacao = value; }
        [DataMember]
        public decimal OutrasDespesas { get; set; }
        /// <summary>
        /// Itens and Pagamentos use explicit backing fields initialized to empty sequences; the
        /// setters store whatever they receive, including null.
        /// </summary>
        [DataMember]
        public IEnumerable<MovimentacaoItemMobileDto> Itens
        {
            get => itens;
            set => itens = value;
        }
        [DataMember]
        public IEnumerable<ItemPagamentoMobileDto> Pagamentos
        {
            get => pagamentos;
            set => pagamentos = value;
        }
        [DataMember]
        public IEnumerable<ParcelaMobileDto> Parcelas { get; set; } = Enumerable.Empty<ParcelaMobileDto>();
        [DataMember]
        public bool ConsumidorFinal { get; set; }
        /// <summary>
        /// The date fields are plain strings, and this class neither parses nor validates them.
        /// </summary>
        [DataMember]
        public string DataEmissao { get => dataEmissao; set => dataEmissao = value; }
        [DataMember]
        public string DataPrevisaoEntrega { get => dataPrevisaoEntrega; set => dataPrevisaoEntrega = value; }
        [DataMember]
        public string DataValidade { get => dataValidade; set => dataValidade = value; }
        [DataMember]
        public string TabelaPrecoReferencia { get => tabelaPrecoReferencia; set => tabelaPrecoReferencia = value; }
        [DataMember]

        public string FormaPagamentoReferencia { get => formaPagamentoReferencia; set => formaPagamentoReferencia = value; }
        [DataMember]
        public string ContaReferencia { get => contaReferencia; set => contaReferencia = value; }
        [DataMember]

        public int EspeciePagamentoCodigo { get; set; }
        [DataMember]

        public int ModalidadeFreteCodigo { get; set; }
        [DataMember]

        public string TransportadoraReferencia { get => transportadoraReferencia; set => transportadoraReferencia = value; }
        [DataMember]

        public decimal Frete { get; set; }
        [DataMember]

        public decimal DescontoPedirMenu { get; set; }
        /// <summary>
        /// Objeto, Animal and DadosVeiculo have no initializer, so unlike the collections they stay
        /// null until assigned.
        /// </summary>
        [DataMember]
        public ObjetoMovimentacaoMobileDto Objeto { get; set; }
        [DataMember]

        public AnimalMovimentacaoMobileDto Animal { get; set; }
        [DataMember]
        public DadosVeiculoMobileDto DadosVeiculo { get; set; }
        [DataMember]
        public bool ComissaoSubsidiada { get; set; }
        [DataMember]
        public bool OrigemPedirMenu { get; set; }

        /// <summary>
        /// Backing fields for the string and collection properties above. These initializers are
        /// what make a fresh instance read empty values instead of null.
        /// </summary>
        private string id = string.Empty;
        private string vendedorReferencia = string.Empty;
        private string tecnicoReferencia = string.Empty;
        private string pessoaReferencia = string.Empty;
        private string pessoaNome = string.Empty;
        private string pessoaDocumento = string.Empty;
        private string observacao = string.Empty;
        private IEnumerable<MovimentacaoItemMobileDto> itens = Enumerable.Empty<MovimentacaoItemMobileDto>();
        private IEnumerable<ItemPagamentoMobileDto> pagamentos = Enumerable.Empty<ItemPagamentoMobileDto>();
        private string dataEmissao = string.Empty;
        private string dataPrevisaoEntrega = string.Empty;
        private string dataValidade = string.Empty;
        private string tabelaPrecoReferencia = string.Empty;
        private string formaPagamentoReferencia = string.Empty;
        private string contaReferencia = string.Empty;
        private string transportadoraReferencia = string.Empty;
        /// <summary>
        /// EmitirNfe and CodigoIndicadorDanfe are serialized like the other members; this class
        /// only carries them and enforces no rule between them.
        /// </summary>
        [DataMember]

        public bool EmitirNfe { get; set; }
        [DataMember]
        public int CodigoIndicadorDanfe { get; set; }

    }
}
