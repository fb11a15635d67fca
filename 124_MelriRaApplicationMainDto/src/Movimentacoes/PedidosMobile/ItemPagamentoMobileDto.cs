/*
 * Holds one payment line, and every property is a DataMember, so all of them go through data
 * contract serialization. The payment kind is a set of independent boolean flags, and nothing here
 * stops several being true at once. Reference members start non-null: strings are empty, and Taxa
 * and Pessoa start as TaxaDtoNull and PessoaDtoNull instances.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes.PedidosMobile
{
    [DataContract]
    public class ItemPagamentoMobileDto
    {
        [DataMember]
        public bool IsDinheiro { get; set; }
        [DataMember]
        public bool IsPrazo { get; set; }
        [DataMember]
        public bool GerarBoleto { get; set; }
        [DataMember]
        public bool Debito { get; set; }
        [DataMember]
        public bool IsCartaoPos { get; set; }
        [DataMember]
        public bool IsCarteiraDigital { get; set; }
        [DataMember]
        public decimal Valor { get; set; }
        /// <summary>
        /// Valor and ValorDigitado are separate decimals, and this class keeps no rule linking
        /// them.
        /// </summary>
        [DataMember]
        public decimal ValorDigitado { get; set; }
        [DataMember]
        public string Nsu { get; set; } = string.Empty;
        [DataMember]
        public string Rede { get; set; } = string.Empty;
        [DataMember]
        public TaxaDto Taxa { get; set; } = new TaxaDtoNull();
        [DataMember]
        public string CodigoAutorizacaoTransacao { get; set; } = string.Empty;
        [DataMember]
        public string NumeroCartao { get; set; } = string.Empty;
        /// <summary>
        /// This is the only string declared nullable, so readers must still handle null even though
        /// it starts empty.
        /// </summary>
        [DataMember]
        public string? AdministradoraCartaoReferencia { get; set; } = string.Empty;
        [DataMember]
        public string NomeCliente { get; set; } = string.Empty;
        [DataMember]
        public PessoaDto Pessoa { get; set; } = new PessoaDtoNull();
        [DataMember]
        public int QtdParcelas { get; set; }
        [DataMember]
        public int Ordem { get; set; }
        /// <summary>
        /// Vencimento is a string, so its date format depends on the producer.
        /// </summary>
        [DataMember]
        public string Vencimento { get; set; } = string.Empty;
        [DataMember]
        public string ContaReferencia { get; set; } = string.Empty;
        [DataMember]
        public string ItemCreditoMesaContaReferencia { get; set; } = string.Empty;
        [DataMember]
        public bool IsValeAlimentacao { get; set; }
        [DataMember]
        public bool IsValeRefeicao { get; set; }
    }
}
