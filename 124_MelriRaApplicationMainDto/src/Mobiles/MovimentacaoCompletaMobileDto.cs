/*
 * Represents a complete movement for mobile exchange, with header strings, item and payment
 * collections, freight values and two nested objects, all marked for data-contract serialization
 * and carrying no logic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    /// <summary>
    /// Only properties marked [DataMember] take part in serialization, and none of them sets an
    /// explicit Name, so each property name is also its serialized name.
    /// </summary>
    [DataContract]
    public class MovimentacaoCompletaMobileDto
    {
        [DataMember] public string Id { get; set; } = String.Empty;
        [DataMember] public string Numero { get; set; } = String.Empty;
        [DataMember] public string VendedorReferencia { get; set; } = String.Empty;
        [DataMember] public string TecnicoReferencia { get; set; } = String.Empty;
        [DataMember] public string PessoaReferencia { get; set; } = String.Empty;
        [DataMember] public string PessoaNome { get; set; } = String.Empty;
        [DataMember] public string PessoaDocumento { get; set; } = String.Empty;
        [DataMember] public string Observacao { get; set; } = String.Empty;
        /// <summary>
        /// Situcao keeps this spelling, and renaming it would change the serialized name that
        /// MovimentacaoStatusMobileDto also uses.
        /// </summary>
        [DataMember] public string Situcao { get; set; } = String.Empty;
        /// <summary>
        /// Both collections default to empty sequences, so a new instance enumerates zero elements
        /// instead of throwing. Because they are typed as IEnumerable, callers replace the whole
        /// sequence rather than adding to it.
        /// </summary>
        [DataMember] public IEnumerable<ItemMovimentacaoDto> Itens { get; set; } = Enumerable.Empty<ItemMovimentacaoDto>();
        [DataMember] public IEnumerable<ItemPagamentoDto> Pagamentos { get; set; } = Enumerable.Empty<ItemPagamentoDto>();
        [DataMember] public int LarguraBobinaImpressao { get; set; }
        [DataMember] public decimal OutrasDespesas { get; set; }
        [DataMember] public bool ConsumidorFinal { get; set; }
        /// <summary>
        /// Dates are held as strings, so their format is left to whoever writes and reads them.
        /// </summary>
        [DataMember] public string DataEmissao { get; set; } = String.Empty;
        [DataMember] public string DataPrevisaoEntrega { get; set; } = String.Empty;
        [DataMember] public string DataValidade { get; set; } = String.Empty;
        [DataMember] public string TabelaPrecoReferencia { get; set; } = String.Empty;
        [DataMember] public string FormaPagamentoReferencia { get; set; } = String.Empty;
        [DataMember] public string ContaReferencia { get; set; } = String.Empty;
        [DataMember] public int EspeciePagamentoCodigo { get; set; }
        [DataMember] public int ModalidadeFreteCodigo { get; set; }
        [DataMember] public string TransportadoraReferencia { get; set; } = String.Empty;
        [DataMember] public decimal Frete { get; set; } = 0;
        /// <summary>
        /// Nested objects are created eagerly so that a constructed instance never starts with them
        /// null.
        /// </summary>
        [DataMember] public ObjetoMovimentacaoDto ObjetoMovimentacao { get; set; } = new ObjetoMovimentacaoDto();
        [DataMember] public AnimalMovimentacaoDto AnimalMovimentacao { get; set; } = new AnimalMovimentacaoDto();
        
    }
}
