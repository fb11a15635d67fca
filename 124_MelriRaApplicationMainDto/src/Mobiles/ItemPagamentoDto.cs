/*
 * Represents one entry of MovimentacaoCompletaMobileDto.Pagamentos as a data-contract record with
 * no logic, holding flags, amounts, transaction strings, an installment count, an order and
 * references.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Mobiles
{
    [DataContract]
    public class ItemPagamentoDto
    {
        /// <summary>
        /// The four Is* flags are independent booleans, and nothing in this class stops more than
        /// one from being true at once.
        /// </summary>
        [DataMember] public bool IsPrazo { get; set; }
        [DataMember] public bool IsDinheiro { get; set; }
        [DataMember] public bool IsCartaoPos { get; set; }
        [DataMember] public bool IsCarteiraDigital { get; set; }
        [DataMember] public decimal Valor { get; set; }
        [DataMember] public decimal ValorDigitado { get; set; }
        /// <summary>
        /// String members start as String.Empty only when the object is built through its
        /// constructor, so a serializer that skips constructors can still leave them null.
        /// </summary>
        [DataMember] public string Nsu { get; set; } = String.Empty;
        [DataMember] public string Rede { get; set; } = String.Empty;
        [DataMember] public bool Debito { get; set; }
        [DataMember] public string CodigoAutorizacaoTransacao { get; set; } = String.Empty;
        [DataMember] public string NumeroCartao { get; set; } = String.Empty;
        [DataMember] public string NomeCliente { get; set; } = String.Empty;
        [DataMember] public int QtdParcelas { get; set; }
        [DataMember] public string AdministradoraCartaoReferencia { get; set; } = String.Empty;
        [DataMember] public int Ordem { get; set; }
        [DataMember] public string Vencimento { get; set; } = String.Empty;
        [DataMember] public string ContaReferencia { get; set; } = String.Empty;
        [DataMember] public int EspeciePagamentoCodigo { get; set; }
    }
}
