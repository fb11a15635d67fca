/*
 * Describes one installment, serialized through [DataContract] with every property marked
 * [DataMember]. Dates are carried as strings rather than DateTime, and nothing here parses or
 * validates their format.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Mobile
{
    [DataContract]
    public class ParcelaMobileDto
    {
        [DataMember]
        public int Ordem { get; set; }
        [DataMember]
        public int SituacaoCodigo { get; set; }
        [DataMember]
        public int EspeciePagamentoCodigo { get; set; }
        [DataMember]
        public string Documento { get; set; } = String.Empty;
        [DataMember]
        public string Emissao { get; set; } = String.Empty;
        [DataMember]
        public string Vencimento { get; set; } = String.Empty;
        [DataMember]
        public string DataQuitacao { get; set; } = String.Empty;
        /// <summary>
        /// DataContractSerializer skips constructors when it deserializes, so this initializer and
        /// the ones below do not run, and absent members come back null or zero.
        /// </summary>
        [DataMember]
        public ContaDto Conta { get; set; } = new ContaDto();
        /// <summary>
        /// Valor, ValorCorrigido and ValorQuitacao are independent decimals, and nothing here keeps
        /// them consistent.
        /// </summary>
        [DataMember]
        public decimal Valor { get; set; }
        [DataMember]
        public decimal ValorCorrigido { get; set; }
        [DataMember]
        public decimal ValorQuitacao { get; set; }
        [DataMember]
        public string AdministradoraCartaoReferencia { get; set; } = String.Empty;
        [DataMember]
        public string AdministradoraCartaoNome { get; set; } = String.Empty;
        [DataMember]
        public string CodigoAutorizacaoCartao { get; set; } = String.Empty;
        [DataMember]
        public string Rede { get; set; } = String.Empty;
        /// <summary>
        /// Defaults to a TaxaDtoNull instance, which is assignable to TaxaDto, rather than to null.
        /// </summary>
        [DataMember]
        public TaxaDto Taxa { get; set; } = new TaxaDtoNull();
        [DataMember]
        public string ContaReferencia { get; set; } = String.Empty;
        
    }
}
